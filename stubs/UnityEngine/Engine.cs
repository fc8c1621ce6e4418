// Stand-in for Unity 4's player loop (the hidden engine core), plus the entry the host and tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds per frame (scaled by Time.timeScale).</summary>
		public static float FixedStep = 1f / 30f;

		/// <summary>Every Debug.Log and stand-in log line.</summary>
		public static Action<string> Log = Console.WriteLine;

		/// <summary>The last URL given to Application.OpenURL (null if none since Reset).</summary>
		public static string LastOpenedURL;

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<Invocation> sInvokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> sDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<string> sSceneNames = new List<string>();
		static readonly List<Action> sSceneBuilders = new List<Action>();
		internal static double sTime;
		internal static int sFrame;
		internal static float sDelta = FixedStep;
		internal static float sTimeScale = 1f;
		internal static int sLevel = -1, sPendingLevel = -1;
		internal static string sLevelName = "";
		internal static bool sBuilding;   // a scene loader is running: Awake/OnEnable wait until it is done

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
		}

		/// <summary>Registers a scene loader; the order of registration is the level index. As in Unity, the scripts
		/// of the scene get Awake/OnEnable once the loader has built the whole scene.</summary>
		public static void RegisterScene(string name, Action build)
		{
			int i = sSceneNames.IndexOf(name);
			if (i >= 0) sSceneBuilders[i] = build;
			else { sSceneNames.Add(name); sSceneBuilders.Add(build); }
		}

		/// <summary>Makes go (call before adding components or children) a prefab asset: outside the scene, never
		/// found, updated or hit, only copied by Instantiate; like an asset it outlives LoadLevel (not Reset).</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.mSuspended = true;
			go.ActivationChanged(true);
			return go;
		}

		/// <summary>Destroys every object at once (prefabs too), with Destroy's messages, and forgets time, frame
		/// count, time scale, coroutines, invokes, pending destroys, the loaded and pending level, LastOpenedURL,
		/// trigger contacts and the PlayerPrefs values read from the file (read again on next use). Registered
		/// scenes are kept.</summary>
		public static void Reset()
		{
			foreach (GameObject go in sObjects.ToArray())
				if (!go.mDestroyed && go.transform.parent == null) DestroyNow(go);
			sObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroys.Clear();
			sTime = 0;
			sFrame = 0;
			sTimeScale = 1f;
			sDelta = FixedStep;
			sLevel = sPendingLevel = -1;
			sLevelName = "";
			LastOpenedURL = null;
			Physics.sTouching.Clear();
			PlayerPrefs.sValues = null;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Step(); }

		public static void RunSeconds(float s) { Frames((int)Math.Ceiling(s / FixedStep - 1e-4)); }

		/// <summary>One frame: pending load, Start, Update, coroutines, Invokes, animations, LateUpdate, physics and
		/// triggers, then the destroys that are due.</summary>
		public static void Step()
		{
			sFrame++;
			sDelta = FixedStep * sTimeScale;
			sTime += sDelta;
			if (sPendingLevel >= 0) LoadPending();
			RunStarts();
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
				if (mb.mEnabledCalled && mb.mStarted && !mb.mDestroyed) CallMessage(mb, "Update");
			RunCoroutines();
			RunInvokes();
			foreach (GameObject go in sObjects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents.ToArray())
						if (c is Animation) ((Animation)c).Tick(sDelta);
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
				if (mb.mEnabledCalled && mb.mStarted && !mb.mDestroyed) CallMessage(mb, "LateUpdate");
			Physics.Step(sDelta);
			for (int i = 0; i < sDestroys.Count; i++)
			{
				if (sDestroys[i].Value > sTime + 1e-5) continue;
				Object o = sDestroys[i].Key;
				sDestroys.RemoveAt(i--);
				DestroyNow(o);
			}
		}

		static void RunStarts()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour mb in sBehaviours.ToArray())
				{
					if (!mb.mEnabledCalled || mb.mStarted || mb.mDestroyed) continue;
					mb.mStarted = again = true;
					object r = CallMessage(mb, "Start");
					if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
				}
			}
		}

		internal static void RequestLoad(int index, string name)
		{
			if (index < 0 || index >= sSceneNames.Count)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else sPendingLevel = index;
		}

		internal static int SceneIndex(string name) { return sSceneNames.IndexOf(name); }

		static void LoadPending()
		{
			int index = sPendingLevel;
			sPendingLevel = -1;
			foreach (GameObject go in sObjects.ToArray())
				if (!go.mDestroyed && go.transform.parent == null && !go.mPersistent && !go.mSuspended) DestroyNow(go);
			sLevel = index;
			sLevelName = sSceneNames[index];
			sBuilding = true;
			try { sSceneBuilders[index](); }
			finally { sBuilding = false; }
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
				if (!mb.mDestroyed && mb.gameObject.activeInHierarchy) mb.Wake();
			foreach (GameObject go in sObjects.ToArray())
				if (!go.mDestroyed) go.SendMessage("OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			sDestroys.Add(new KeyValuePair<Object, double>(obj, sTime + t));
		}

		/// <summary>OnDisable/OnDestroy for the whole tree (or the component), then removal.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				var c = (Component)obj;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				Retire(c);
				c.gameObject.mComponents.Remove(c);
				return;
			}
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (Component c in go.mComponents.ToArray()) Retire(c);
			go.mDestroyed = true;
			go.transform.Attach(null);
			sObjects.Remove(go);
		}

		static void Retire(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.SendOnDisable();
				if (mb.mAwoken) CallMessage(mb, "OnDestroy");
				sBehaviours.Remove(mb);
				mb.StopAllCoroutines();
				sInvokes.RemoveAll(i => i.owner == (object)mb);
			}
			c.mDestroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			sCoroutines.Add(co);
			Advance(co);
			return co;
		}

		/// <summary>Runs the coroutine to its next yield: null waits a frame, WaitForSeconds a time, a Coroutine its
		/// end; a yielded IEnumerator runs nested.</summary>
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				co.frame = sFrame;
				co.resumeAt = 0;
				co.waitFor = null;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.resumeAt = sTime + ((WaitForSeconds)y).mSeconds;
				else if (y is Coroutine) co.waitFor = (Coroutine)y;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (co.done || co.frame >= sFrame || sTime + 1e-5 < co.resumeAt) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				Advance(co);
			}
			sCoroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(inv) || sTime + 1e-5 < inv.due) continue;
				if (inv.rate > 0f) inv.due += inv.rate;
				else sInvokes.Remove(inv);
				MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else Call(m, inv.owner, null);
			}
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The most derived method of that name and parameter count, at any access level.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters) { found = m; break; }
			sMethods[key] = found;
			return found;
		}

		/// <summary>Calls a parameterless message (Awake, Update, ...) if the script has it.</summary>
		internal static object CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			return m == null ? null : Call(m, mb, null);
		}

		/// <summary>SendMessage to one script: the 1-argument method if the value fits, else the parameterless one.</summary>
		internal static bool Deliver(Component c, string name, object value)
		{
			Type t = c.GetType();
			MethodInfo one = FindMethod(t, name, 1), none = FindMethod(t, name, 0);
			if (one != null && (value == null ? !one.GetParameters()[0].ParameterType.IsValueType : one.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
			{
				if (value != null || none == null) { Call(one, c, new object[] { value }); return true; }
			}
			if (none != null) { Call(none, c, null); return true; }
			if (one != null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + t.Name + ": the argument does not fit.");
				return true;
			}
			return false;
		}

		static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e) { Log("Exception: " + e); }
	}
}
