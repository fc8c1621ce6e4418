using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The typed commands a player gives the game through the host (the program reads them from standard
/// input). Frames advance only with "frames N" and the
/// FramesAfterCommand frames that follow every other command that acts on the game (none run while
/// the host waits for a line).
///
/// Paths name objects from the root, "UIRoot/Panel(Lobby)/Button(Start)"; a bare name works too and
/// takes the first active object of that name (GameObject.Find); "Name#2" is the second of siblings
/// sharing a name (list prints it).
/// </summary>
public static class HostCommands
{
	/// <summary>Frames run after click, type, stick and drag: a load the click asked for happens and the
	/// new scene starts and runs.</summary>
	public const int FramesAfterCommand = 2;

	public const string Usage = "commands: frames N | click PATH | stick X Y | drag X1 X2 | type PATH TEXT | show PATH | list | quit";

	/// <summary>Culture invariant, scenes registered, the first scene (the splash) loaded.</summary>
	public static void Start()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.RegisterAll();
		Application.LoadLevel("LoadingToMenu");
		Engine.Step();
	}

	/// <summary>Runs one command line; what it prints goes to Engine.Log as it comes.</summary>
	public static void Execute(string line)
	{
		try
		{
			Run(line.Trim());
		}
		catch (Exception e)
		{
			Engine.Log("Exception: " + e);
		}
	}

	/// <summary>Each frame takes Engine.FixedStep of real time, so answers of the room server arrive in
	/// the frames a player would see them in.</summary>
	static void Frames(int n)
	{
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; i < n; i++)
		{
			Engine.Step();
			int wait = (int)((i + 1) * Engine.FixedStep * 1000f - clock.ElapsedMilliseconds);
			if (wait > 0)
			{
				System.Threading.Thread.Sleep(wait);
			}
		}
	}

	static void Print(string s)
	{
		Engine.Log(s);
	}

	static void Run(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] args = rest.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (command)
		{
		case "frames":
			Frames(args.Length > 0 ? int.Parse(args[0]) : 1);
			break;
		case "click":
			Click(rest);
			break;
		case "stick":
			VCAnalogJoystickBase stick = VCAnalogJoystickBase.GetInstance("stick");
			if (stick == null)
			{
				Print("stick: no joystick in this scene");
				return;
			}
			stick.AxisX = float.Parse(args[0]);
			stick.AxisY = float.Parse(args[1]);
			Frames(FramesAfterCommand);
			break;
		case "drag":
			float y = Screen.height / 2f;
			FingerGestures.RaiseDrag(new Vector2(float.Parse(args[0]), y), new Vector2(float.Parse(args[1]), y));
			Frames(FramesAfterCommand);
			break;
		case "type":
			TypeText(args);
			break;
		case "show":
			Show(rest);
			break;
		case "list":
			foreach (GameObject root in SceneKit.Roots())
			{
				List(root.transform);
			}
			break;
		case "quit":
			break;
		default:
			Print(Usage);
			break;
		}
	}

	/// <summary>NGUI's click: OnClick to the object's scripts, if it is active and its collider (when it
	/// has one, as image buttons do) is on.</summary>
	static void Click(string path)
	{
		GameObject go = Resolve(path);
		if (go == null)
		{
			Print("click: no " + path);
		}
		else if (!go.activeInHierarchy)
		{
			Print("click: " + path + " is inactive");
		}
		else if (go.GetComponent<Collider>() != null && !go.GetComponent<Collider>().enabled)
		{
			Print("click: " + path + " is disabled");
		}
		else
		{
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Frames(FramesAfterCommand);
		}
	}

	/// <summary>The path is the longest start of the arguments that names an input; the rest is the text.</summary>
	static void TypeText(string[] args)
	{
		for (int n = args.Length; n >= 1; n--)
		{
			GameObject go = Resolve(string.Join(" ", args, 0, n));
			if (go != null && go.GetComponent<UIInput>() != null)
			{
				if (!go.activeInHierarchy)
				{
					Print("type: " + PathOf(go.transform) + " is inactive");
					return;
				}
				go.GetComponent<UIInput>().text = string.Join(" ", args, n, args.Length - n);
				Frames(FramesAfterCommand);
				return;
			}
		}
		Print("type: no input at " + string.Join(" ", args));
	}

	static void Show(string path)
	{
		GameObject go = Resolve(path);
		if (go == null)
		{
			Print("show: no " + path);
			return;
		}
		var s = new StringBuilder(PathOf(go.transform));
		s.Append(go.activeInHierarchy ? " active" : " inactive");
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
		{
			s.Append(" disabled");
		}
		UILabel label = First<UILabel>(go);
		if (label != null)
		{
			s.Append(" label=\"" + label.text + "\"");
		}
		UISprite sprite = First<UISprite>(go);
		if (sprite != null)
		{
			s.Append(" sprite=" + sprite.spriteName);
		}
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null)
		{
			s.Append(" texture=" + (texture.mainTexture == null ? "none" : texture.mainTexture.name));
		}
		UIInput input = go.GetComponent<UIInput>();
		if (input != null)
		{
			s.Append(" input=\"" + input.text + "\"");
		}
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null)
		{
			s.Append(" slider=" + slider.sliderValue.ToString("0.00"));
		}
		if (label == null && sprite == null && texture == null && input == null && slider == null)
		{
			s.Append(" at " + go.transform.position + " turned " + go.transform.eulerAngles);
		}
		Print(s.ToString());
	}

	static T First<T>(GameObject go) where T : Component
	{
		T[] all = go.GetComponentsInChildren<T>(true);
		return all.Length > 0 ? all[0] : null;
	}

	/// <summary>Active objects that take a click (a script with OnClick, collider on), with their labels.</summary>
	static void List(Transform t)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		Collider collider = t.GetComponent<Collider>();
		if ((collider == null || collider.enabled) && TakesClick(t.gameObject))
		{
			var labels = new List<string>();
			foreach (UILabel label in t.GetComponentsInChildren<UILabel>())
			{
				if (label.text.Length > 0)
				{
					labels.Add(label.text.Replace("\n", " / "));
				}
			}
			Print(PathOf(t) + (labels.Count > 0 ? "  [" + string.Join(" | ", labels.ToArray()) + "]" : ""));
		}
		foreach (Transform child in t)
		{
			List(child);
		}
	}

	static bool TakesClick(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			for (System.Type type = mb.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				if (type.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null) != null)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>An active object by GameObject.Find, else the path walked from the roots (inactive objects
	/// too), where "Name#k" picks the k-th sibling of that name.</summary>
	static GameObject Resolve(string path)
	{
		if (path.Length == 0)
		{
			return null;
		}
		GameObject found = path.Contains("#") ? null : GameObject.Find(path);
		if (found != null)
		{
			return found;
		}
		var level = new List<Transform>();
		foreach (GameObject root in SceneKit.Roots())
		{
			level.Add(root.transform);
		}
		Transform current = null;
		foreach (string part in path.Split('/'))
		{
			int hash = part.LastIndexOf('#');
			int k;
			string name = part;
			if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out k))
			{
				k = 1;
			}
			else
			{
				name = part.Substring(0, hash);
			}
			List<Transform> named = level.FindAll(x => x.name == name);
			if (named.Count < k || k < 1)
			{
				return null;
			}
			current = named[k - 1];
			level = new List<Transform>();
			foreach (Transform child in current)
			{
				level.Add(child);
			}
		}
		return current == null ? null : current.gameObject;
	}

	/// <summary>The object's path from its root, with "#k" where siblings share its name.</summary>
	static string PathOf(Transform t)
	{
		var siblings = new List<Transform>();
		if (t.parent != null)
		{
			foreach (Transform child in t.parent)
			{
				siblings.Add(child);
			}
		}
		else
		{
			foreach (GameObject root in SceneKit.Roots())
			{
				siblings.Add(root.transform);
			}
		}
		List<Transform> named = siblings.FindAll(x => x.name == t.name);
		string part = named.Count > 1 ? t.name + "#" + (named.IndexOf(t) + 1) : t.name;
		return t.parent == null ? part : PathOf(t.parent) + "/" + part;
	}
}
