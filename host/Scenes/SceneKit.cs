using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the scene loaders build with: objects by path, widgets and buttons, colliders, prefabs and the
/// blank placeholder art (textures, materials, silent clips) that stands in for the game's assets.
/// The engine wakes the scripts once a loader is done, so fields set here are in place for Awake.
/// </summary>
public static class SceneKit
{
	// The roots the running loader made (looked up by Make), and every root a loader made (the host
	// reaches objects under inactive parents through them).
	static readonly List<GameObject> sSceneRoots = new List<GameObject>();
	static readonly List<GameObject> sAllRoots = new List<GameObject>();

	public static void BeginScene()
	{
		sSceneRoots.Clear();
		sAllRoots.RemoveAll(go => go == null);
	}

	/// <summary>Living roots: those the loaders made and those made since (active ones).</summary>
	public static List<GameObject> Roots()
	{
		sAllRoots.RemoveAll(go => go == null);
		var roots = new List<GameObject>(sAllRoots);
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			GameObject root = ((GameObject)o).transform.root.gameObject;
			if (!roots.Contains(root)) roots.Add(root);
		}
		return roots;
	}

	/// <summary>The object at path "A/B/C" of this scene (inactive ones too), or null.</summary>
	public static GameObject Found(string path)
	{
		string[] parts = path.Split(new char[] { '/' }, 2);
		GameObject root = sSceneRoots.Find(go => go != null && go.name == parts[0]);
		if (root == null)
		{
			return null;
		}
		Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
		return t == null ? null : t.gameObject;
	}

	/// <summary>The object at path "A/B/C" of this scene, made with its missing parents; comps are added.</summary>
	public static GameObject Make(string path, params Type[] comps)
	{
		GameObject go = Found(path);
		if (go == null)
		{
			int slash = path.LastIndexOf('/');
			go = new GameObject(path.Substring(slash + 1));
			if (slash < 0)
			{
				sSceneRoots.Add(go);
				sAllRoots.Add(go);
			}
			else
			{
				go.transform.parent = Make(path.Substring(0, slash)).transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
			}
		}
		foreach (Type c in comps)
		{
			go.AddComponent(c);
		}
		return go;
	}

	/// <summary>A new component of type T on the object at path.</summary>
	public static T Add<T>(string path) where T : Component
	{
		return Make(path).AddComponent<T>();
	}

	/// <summary>A prefab root (outside the scene, only copied by Instantiate); Make adds its parts.</summary>
	public static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		Engine.Prefab(go);
		sSceneRoots.Add(go);
		return go;
	}

	public static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Hide(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static GameObject Tagged(GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	public static UILabel Label(string path, string text)
	{
		UILabel label = Add<UILabel>(path);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string path, string spriteName)
	{
		UISprite sprite = Add<UISprite>(path);
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static UITexture TextureWidget(string path, Texture texture)
	{
		UITexture widget = Add<UITexture>(path);
		widget.mainTexture = texture;
		return widget;
	}

	/// <summary>
	/// A button of a ...ButtonEvent script: the script is the enum's declaring class, and its field of
	/// the enum's type (buttonName or mButtonName) takes the value.
	/// </summary>
	public static GameObject Button(string path, Enum buttonName)
	{
		Type script = buttonName.GetType().DeclaringType;
		Component c = Make(path).AddComponent(script);
		foreach (FieldInfo f in script.GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType == buttonName.GetType())
			{
				f.SetValue(c, buttonName);
			}
		}
		return c.gameObject;
	}

	/// <summary>NGUI's image button: a collider (off while disabled) and its sprite in a child.</summary>
	public static UIImageButton ImageButton(string path, string spriteName)
	{
		GameObject go = Make(path);
		Box(go, new Vector3(1f, 1f, 0.1f), false, 0);
		UIImageButton button = go.AddComponent<UIImageButton>();
		button.normalSprite = button.hoverSprite = button.pressedSprite = spriteName;
		button.target = Sprite(path + "/Sprite", spriteName);
		return button;
	}

	/// <summary>A button whose click sends functionName to target (UIButtonMessage).</summary>
	public static GameObject Message(GameObject target, string path, string functionName)
	{
		UIButtonMessage message = Add<UIButtonMessage>(path);
		message.target = target;
		message.functionName = functionName;
		return message.gameObject;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger, int layer)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		go.layer = layer;
		return box;
	}

	public static Texture2D Tex(string name)
	{
		var tex = new Texture2D(4, 4);
		tex.name = name;
		return tex;
	}

	public static Texture2D[] Texs(string prefix, int count)
	{
		var texs = new Texture2D[count];
		for (int i = 0; i < count; i++)
		{
			texs[i] = Tex(prefix + (i + 1));
		}
		return texs;
	}

	/// <summary>A material with a blank texture of the same name.</summary>
	public static Material Mat(string name)
	{
		var mat = new Material(Shader.Find("Diffuse"));
		mat.name = name;
		mat.mainTexture = Tex(name);
		return mat;
	}

	public static MeshRenderer Mesh(GameObject go, bool enabled)
	{
		MeshRenderer mesh = go.AddComponent<MeshRenderer>();
		mesh.sharedMaterial = Mat(go.name);
		mesh.enabled = enabled;
		return mesh;
	}

	/// <summary>A silent clip of the given name lasting a second.</summary>
	public static AudioClip Clip(string name)
	{
		var clip = new AudioClip();
		clip.name = name;
		clip.length = 1f;
		return clip;
	}

	public static AudioSource Audio(GameObject go, string clipName)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		if (clipName != null)
		{
			source.clip = Clip(clipName);
		}
		return source;
	}

	/// <summary>An Animation with the named clips, half a second each.</summary>
	public static Animation Anim(GameObject go, params string[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string name in clips)
		{
			var clip = new AnimationClip();
			clip.name = name;
			clip.length = 0.5f;
			anim.AddClip(clip, name);
		}
		return anim;
	}
}
