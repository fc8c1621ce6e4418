// Stand-in for Unity 4's GameObject: active state, tags, components, Find, SendMessage, the old component shortcuts.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mSuspended;     // a prefab (Engine.Prefab) or a copy being built: not in the scene
		internal bool mPersistent;    // DontDestroyOnLoad
		internal bool mLive;          // last known activeInHierarchy, for OnEnable/OnDisable
		Transform mTransform;

		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the Tag Manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool suspended)
		{
			this.name = name;
			mSuspended = suspended;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Engine.sObjects.Add(this);
			mLive = activeInHierarchy;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return mTransform; } }

		public bool activeSelf { get { return mActiveSelf; } }

		/// <summary>Active itself and all its parents, and in the scene (not a prefab).</summary>
		public bool activeInHierarchy { get { return ActiveChain && !mTransform.root.gameObject.mSuspended && !mDestroyed; } }

		internal bool ActiveChain
		{
			get
			{
				for (Transform t = mTransform; t != null; t = t.parent)
					if (!t.gameObject.mActiveSelf) return false;
				return true;
			}
		}

		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			mActiveSelf = value;
			ActivationChanged(true);
		}

		/// <summary>Sends Awake/OnEnable/OnDisable through the subtree where activeInHierarchy changed.</summary>
		internal void ActivationChanged(bool stopCoroutines)
		{
			bool now = activeInHierarchy;
			if (now != mLive)
			{
				mLive = now;
				foreach (Component c in mComponents.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.mDestroyed) continue;
					if (now) mb.Wake();
					else
					{
						mb.SendOnDisable();
						if (stopCoroutines) mb.StopAllCoroutines();
					}
				}
			}
			foreach (Transform child in mTransform) child.gameObject.ActivationChanged(stopCoroutines);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in mComponents)
				if (c is T && !c.mDestroyed) list.Add((T)c);
			return list.ToArray();
		}

		/// <summary>Depth first, on active objects only.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive) where T : Component
		{
			if (!includeInactive && !ActiveChain) return;
			foreach (Component c in mComponents)
				if (c is T && !c.mDestroyed) list.Add((T)c);
			foreach (Transform child in mTransform) child.gameObject.Collect(list, includeInactive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Create(type);
			c.mGameObject = this;
			mComponents.Add(c);
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				Engine.sBehaviours.Add(mb);
				if (activeInHierarchy) mb.Wake();
			}
			return c;
		}

		/// <summary>Like Unity, makes scripts that declare no parameterless constructor too (only the constructors
		/// of the classes above them run).</summary>
		static object Create(Type type)
		{
			const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (type.GetConstructor(any, null, Type.EmptyTypes, null) != null) return Activator.CreateInstance(type, true);
			object o = RuntimeHelpers.GetUninitializedObject(type);
			Type t = type.BaseType;
			while (t.GetConstructor(any, null, Type.EmptyTypes, null) == null) t = t.BaseType;
			t.GetConstructor(any, null, Type.EmptyTypes, null).Invoke(o, null);
			return o;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method on every script of this object that has it, disabled ones too (not on inactive objects).</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in mComponents.ToArray())
					if (c is MonoBehaviour && !c.mDestroyed && Engine.Deliver(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>A name, or a path "A/B/C" of names from parent to child; active objects only.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in Engine.sObjects)
			{
				if (go.mDestroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == parts[i];
				}
				if (ok && (!rooted || t.parent == null)) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined just matches nothing here, so this gives an empty array and
		/// FindWithTag gives null, unlike Unity, where both throw a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.sObjects)
				if (!go.mDestroyed && go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}
}
