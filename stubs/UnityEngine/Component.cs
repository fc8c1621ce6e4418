// Stand-in for Unity 4's Component, Behaviour and MonoBehaviour (life cycle, InvokeRepeating, coroutines) and yield instructions.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>Fixes up engine state after Instantiate copied the fields.</summary>
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				var mb = this as MonoBehaviour;
				if (mb != null && mb.mAwoken && mGameObject.activeInHierarchy) mb.EnabledChanged();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted, mEnabledCalled;

		/// <summary>Awake once, then OnEnable if enabled (the object has just become active in the hierarchy).</summary>
		internal void Wake()
		{
			if (Engine.sBuilding) return;
			if (!mAwoken)
			{
				mAwoken = true;
				Engine.CallMessage(this, "Awake");
				if (mDestroyed || !mGameObject.activeInHierarchy) return;
			}
			SendOnEnable();
		}

		internal void EnabledChanged()
		{
			if (enabled) SendOnEnable();
			else SendOnDisable();
		}

		/// <summary>OnEnable, if the script is enabled and has not had it since its last OnDisable.</summary>
		void SendOnEnable()
		{
			if (enabled && !mEnabledCalled) { mEnabledCalled = true; Engine.CallMessage(this, "OnEnable"); }
		}

		/// <summary>OnDisable, if the script has had OnEnable since its last OnDisable.</summary>
		internal void SendOnDisable()
		{
			if (mEnabledCalled) { mEnabledCalled = false; Engine.CallMessage(this, "OnDisable"); }
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.sInvokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.sTime + time, rate = repeatRate });
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		/// <summary>Starts the IEnumerator method of that name (any access): with value as its one argument, or
		/// parameterless when value is null.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)m.Invoke(this, value != null ? new object[] { value } : null);
			Coroutine co = Engine.StartCoroutine(this, routine);
			if (co != null) co.method = methodName;
			return co;
		}

		/// <summary>Stops this script's coroutines started by that method name.</summary>
		public void StopCoroutine(string methodName) { Engine.sCoroutines.ForEach(c => { if (c.owner == (object)this && c.method == methodName) c.done = true; }); }

		public void StopAllCoroutines() { Engine.sCoroutines.ForEach(c => { if (c.owner == (object)this) c.done = true; }); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal double resumeAt;
		internal Coroutine waitFor;
		internal int frame;
		internal bool done;
	}
}
