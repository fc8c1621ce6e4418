// Stand-in for Unity 4's Time, Application, Input, Screen, Debug, PlayerPrefs (kept in a file) and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.sTime; } }
		public static float deltaTime { get { return Engine.sDelta; } }
		public static int frameCount { get { return Engine.sFrame; } }
		public static float timeScale { get { return Engine.sTimeScale; } set { Engine.sTimeScale = value; } }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.sLevel; } }
		public static string loadedLevelName { get { return Engine.sLevelName; } }

		/// <summary>Loads at the start of the next frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name), name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index, index.ToString()); }

		public static void OpenURL(string url)
		{
			// This stub only records the address in Engine.LastOpenedURL and logs it, while Unity
			// hands it to the system to open.
			Engine.LastOpenedURL = url;
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Input
	{
		/// <summary>No device button is held: the host has no command that presses one.</summary>
		public static bool GetButton(string buttonName) { return false; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
	}

	/// <summary>Kept in the file named by the environment variable CR_PLAYERPREFS (default playerprefs.txt),
	/// read on first use and written on every change. One line a key: key, type (i, f, s), value, tab separated.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> sValues;

		static string Path
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("CR_PLAYERPREFS");
				return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues != null) return sValues;
				sValues = new Dictionary<string, object>();
				if (File.Exists(Path))
					foreach (string line in File.ReadAllLines(Path))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string key = Unescape(f[0]), v = Unescape(f[2]);
						if (f[1] == "i") sValues[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (f[1] == "f") sValues[key] = float.Parse(v, CultureInfo.InvariantCulture);
						else sValues[key] = v;
					}
				return sValues;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		public static void Save()
		{
			var b = new StringBuilder();
			foreach (var pair in Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string v = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path, b.ToString());
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Resources
	{
		/// <summary>Frees what nothing references any more.</summary>
		public static void UnloadUnusedAssets()
		{
			// This stub runs a garbage collection and returns nothing, while Unity's version
			// unloads unreferenced assets and returns an AsyncOperation.
			GC.Collect();
		}
	}
}
