// Stand-in for Unity 4's physics: Physics.Raycast, colliders, CharacterController, Rigidbody and trigger messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	/// <summary>Boxes are tested exactly (rotated and scaled); overlaps use world-aligned bounding boxes.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly Dictionary<long, KeyValuePair<Collider, Collider>> sTouching = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		internal struct Box
		{
			public Collider c;
			public Vector3 min, max;
		}

		/// <summary>The nearest enabled collider (triggers too) the ray enters within distance; colliders that
		/// contain the origin are not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = distance;
			foreach (Collider c in Colliders())
			{
				Vector3 center, half;
				if (!c.LocalBox(out center, out half)) continue;
				Transform t = c.transform;
				Vector3 lo = t.InverseTransformPoint(origin) - center, ld = t.InverseTransformPoint(origin + d) - center - lo;
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (System.Math.Abs(ld[i]) < 1e-9f)
					{
						miss = lo[i] < -half[i] || lo[i] > half[i];
						continue;
					}
					float t1 = (-half[i] - lo[i]) / ld[i], t2 = (half[i] - lo[i]) / ld[i];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tmin) tmin = t1;
					if (t2 < tmax) tmax = t2;
					miss = tmin > tmax;
				}
				if (miss || tmin < 0f || tmin > best) continue;
				best = tmin;
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}

		/// <summary>Enabled colliders on objects active in the scene.</summary>
		internal static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Engine.sObjects)
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents)
						if (c is Collider && ((Collider)c).enabled && !c.mDestroyed) list.Add((Collider)c);
			return list;
		}

		/// <summary>World bounds of the solid (non-trigger) colliders outside the subtree of self.</summary>
		internal static List<Box> SolidBoxes(Transform self)
		{
			var list = new List<Box>();
			foreach (Collider c in Colliders())
			{
				Box b;
				if (!c.isTrigger && !c.transform.IsChildOf(self) && c.WorldBox(out b.min, out b.max)) { b.c = c; list.Add(b); }
			}
			return list;
		}

		static bool OverlapXZ(Vector3 min, Vector3 max, Box b)
		{
			return min.x < b.max.x && max.x > b.min.x && min.z < b.max.z && max.z > b.min.z;
		}

		internal static bool Overlap(Vector3 min, Vector3 max, Vector3 bmin, Vector3 bmax)
		{
			return min.x < bmax.x && max.x > bmin.x && min.y < bmax.y && max.y > bmin.y && min.z < bmax.z && max.z > bmin.z;
		}

		/// <summary>The highest top not above maxTop of a box under the footprint; NaN where there is none.</summary>
		internal static float SupportTop(Vector3 min, Vector3 max, float maxTop, List<Box> boxes)
		{
			float top = float.NaN;
			foreach (Box b in boxes)
				if (OverlapXZ(min, max, b) && b.max.y <= maxTop && !(b.max.y <= top)) top = b.max.y;
			return top;
		}

		/// <summary>The lowest bottom not below minBottom of a box over the footprint; NaN where there is none.</summary>
		internal static float CeilingBottom(Vector3 min, Vector3 max, float minBottom, List<Box> boxes)
		{
			float bottom = float.NaN;
			foreach (Box b in boxes)
				if (OverlapXZ(min, max, b) && b.min.y >= minBottom && !(b.min.y >= bottom)) bottom = b.min.y;
			return bottom;
		}

		/// <summary>Moving from pos to trial runs into a box it was not already in (feet raised by step).</summary>
		internal static bool Blocked(Vector3 pos, Vector3 trial, Vector3 lo, Vector3 hi, float step, List<Box> boxes)
		{
			Vector3 raise = new Vector3(0, step, 0);
			foreach (Box b in boxes)
				if (Overlap(trial + lo + raise, trial + hi, b.min, b.max) && !Overlap(pos + lo + raise, pos + hi, b.min, b.max)) return true;
			return false;
		}

		/// <summary>Lands a falling body: on the highest box top it reaches, or at y 0 where no box is below.</summary>
		internal static bool Land(ref Vector3 pos, float dy, Vector3 lo, Vector3 hi, float step, List<Box> boxes)
		{
			float bottom = pos.y + lo.y, newBottom = bottom + dy;
			float top = SupportTop(pos + lo, pos + hi, bottom + step, boxes);
			if (!float.IsNaN(top) && top >= newBottom - 0.01f) { pos.y = top - lo.y; return true; }
			if (float.IsNaN(top) && newBottom <= 1e-4f) { pos.y = -lo.y; return true; }
			pos.y += dy;
			return false;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.sObjects.ToArray())
				if (go.activeInHierarchy)
				{
					Rigidbody body = go.GetComponent<Rigidbody>();
					if (body != null) body.Integrate(dt);
				}
			CheckTriggers();
		}

		static bool Dynamic(Collider c) { return c is CharacterController || c.attachedRigidbody != null; }

		/// <summary>OnTriggerEnter/OnTriggerExit to both sides when a pair with a trigger and a moving body (character
		/// controller or rigidbody) starts or stops overlapping. Like Unity 4, nothing is sent when one side goes away.</summary>
		static void CheckTriggers()
		{
			var boxes = new List<Box>();
			foreach (Collider c in Colliders())
			{
				Box b;
				if (c.WorldBox(out b.min, out b.max)) { b.c = c; boxes.Add(b); }
			}
			var now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i].c, b = boxes[j].c;
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || (!Dynamic(a) && !Dynamic(b))) continue;
					if (!Overlap(boxes[i].min, boxes[i].max, boxes[j].min, boxes[j].max)) continue;
					if (a.GetInstanceID() > b.GetInstanceID()) { Collider s = a; a = b; b = s; }
					now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new KeyValuePair<Collider, Collider>(a, b);
				}
			var before = new Dictionary<long, KeyValuePair<Collider, Collider>>(sTouching);
			sTouching.Clear();
			foreach (var p in now) sTouching[p.Key] = p.Value;
			foreach (var p in now)
				if (!before.ContainsKey(p.Key)) Send("OnTriggerEnter", p.Value.Key, p.Value.Value);
			foreach (var p in before)
			{
				Collider a = p.Value.Key, b = p.Value.Value;
				if (now.ContainsKey(p.Key) || !Alive(a) || !Alive(b)) continue;
				Send("OnTriggerExit", a, b);
			}
		}

		static bool Alive(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		static void Send(string message, Collider a, Collider b)
		{
			if (Alive(a) && Alive(b)) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (Alive(a) && Alive(b)) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		/// <summary>The collider's box in its transform's space.</summary>
		internal virtual bool LocalBox(out Vector3 center, out Vector3 half)
		{
			center = half = Vector3.zero;
			return false;
		}

		internal virtual bool WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 c, h;
			min = max = Vector3.zero;
			if (!LocalBox(out c, out h)) return false;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool LocalBox(out Vector3 c, out Vector3 half)
		{
			c = center;
			half = size * 0.5f;
			return true;
		}
	}

	/// <summary>A capsule, treated as its bounding box. Grounded when standing on a collider below, or with its
	/// bottom at y 0 where no collider is below.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center = Vector3.zero;
		public float stepOffset = 0.3f;
		Vector3 mVelocity;
		bool mGrounded;

		public Vector3 velocity { get { return mVelocity; } }
		public bool isGrounded { get { return mGrounded; } }

		internal override bool LocalBox(out Vector3 c, out Vector3 half)
		{
			c = center;
			half = new Vector3(radius, Mathf.Max(height * 0.5f, radius), radius);
			return true;
		}

		/// <summary>Upright whatever the rotation, as a capsule is.</summary>
		internal override bool WorldBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
			var half = new Vector3(r, Mathf.Max(height * 0.5f * Mathf.Abs(s.y), r), r);
			min = c - half;
			max = c + half;
			return true;
		}

		/// <summary>Moves by motion, stopped sideways by solid colliders and vertically by floors and ceilings.</summary>
		public void Move(Vector3 motion)
		{
			List<Physics.Box> boxes = Physics.SolidBoxes(transform);
			Vector3 start = transform.position, pos = start, min, max;
			WorldBox(out min, out max);
			Vector3 lo = min - start, hi = max - start;
			for (int axis = 0; axis < 3; axis += 2)
			{
				if (motion[axis] == 0f) continue;
				Vector3 trial = pos;
				trial[axis] += motion[axis];
				if (!Physics.Blocked(pos, trial, lo, hi, stepOffset, boxes)) pos = trial;
			}
			mGrounded = false;
			if (motion.y <= 0f) mGrounded = Physics.Land(ref pos, motion.y, lo, hi, stepOffset, boxes);
			else
			{
				float top = pos.y + hi.y, ceiling = Physics.CeilingBottom(pos + lo, pos + hi, top - 0.01f, boxes);
				if (!float.IsNaN(ceiling) && ceiling < top + motion.y) pos.y += ceiling - top;
				else pos.y += motion.y;
			}
			transform.position = pos;
			mVelocity = Time.deltaTime > 0f ? (pos - start) / Time.deltaTime : Vector3.zero;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		Vector3 mForce;

		/// <summary>A force (ForceMode.Force): changes the velocity by force (mass 1) over the next physics step.</summary>
		public void AddForce(Vector3 force) { mForce += force; }

		internal void Integrate(float dt)
		{
			velocity += mForce * dt;
			mForce = Vector3.zero;
			if (useGravity) velocity += Physics.gravity * dt;
			Vector3 pos = transform.position, lo = Vector3.zero, hi = Vector3.zero, min, max;
			Collider c = GetComponent<Collider>();
			if (c != null && c.WorldBox(out min, out max)) { lo = min - pos; hi = max - pos; }
			pos.x += velocity.x * dt;
			pos.z += velocity.z * dt;
			if (velocity.y <= 0f && Physics.Land(ref pos, velocity.y * dt, lo, hi, 0.01f, Physics.SolidBoxes(transform))) velocity = Vector3.zero;
			else if (velocity.y > 0f) pos.y += velocity.y * dt;
			transform.position = pos;
		}
	}
}
