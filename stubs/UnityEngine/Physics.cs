// Stand-in for the Unity engine: axis-aligned box physics (Physics, Collider, BoxCollider, CharacterController, triggers) and Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

		// Slab test against bounds; a ray starting inside the box does not hit it.
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Bounds b = bounds;
			Vector3 mn = b.min, mx = b.max, o = ray.origin, d = ray.direction;
			if (o.x > mn.x && o.x < mx.x && o.y > mn.y && o.y < mx.y && o.z > mn.z && o.z < mx.z) return false;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < mn[i] || o[i] > mx[i]) return false;
					continue;
				}
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
			}
			if (axis < 0 || tmin > tmax || tmin < 0 || tmin > maxDistance) return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1 : 1;
			hitInfo = new RaycastHit { point = ray.GetPoint(tmin), normal = n, distance = tmin, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		/// <summary>
		/// Axis-aligned: the box ignores the transform's rotation, which Unity's BoxCollider
		/// follows.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.position + center, size);
	}

	public class CharacterController : Collider
	{
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
		public bool isGrounded { get; private set; }
		/// <summary>
		/// A box stands in for Unity's capsule, centred on the transform with no center offset;
		/// Move returns nothing where Unity's returns CollisionFlags, and slopes and steps get no
		/// handling.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.position, new Vector3(2 * radius, height, 2 * radius));

		// Moves along y, then x, then z; rays cast from the box stop each axis at the first solid collider.
		public void Move(Vector3 motion)
		{
			var others = new List<Collider>();
			foreach (Collider c in Physics.Live()) if (!c.isTrigger && c.go != go) others.Add(c);
			Vector3 pos = transform.position, e = new Vector3(radius, height / 2, radius);
			foreach (int axis in new[] { 1, 0, 2 })
			{
				float d = motion[axis], dist = Math.Abs(d), half = e[axis], allowed = dist;
				if (d == 0) continue;
				Vector3 c = pos, dir = Vector3.zero;
				dir[axis] = Math.Sign(d);
				var from = new List<Vector3> { c };
				if (axis == 1)
				{
					float ix = e.x - 0.05f, iz = e.z - 0.05f;
					foreach (float sx in new[] { -1f, 1f })
						foreach (float sz in new[] { -1f, 1f }) from.Add(c + new Vector3(sx * ix, 0, sz * iz));
				}
				else
				{
					from.Add(c - new Vector3(0, e.y - 0.05f, 0));
					from.Add(c + new Vector3(0, e.y - 0.05f, 0));
				}
				foreach (Vector3 o in from)
					foreach (Collider col in others)
					{
						RaycastHit hit;
						if (col.Raycast(new Ray(o, dir), out hit, half + dist))
							allowed = Math.Min(allowed, Math.Max(0f, hit.distance - half - 0.001f));
					}
				bool stopped = allowed < dist;
				pos[axis] += Math.Sign(d) * allowed;
				if (axis == 1) isGrounded = d < 0 && stopped;
			}
			transform.position = pos;
		}
	}

	public static class Physics
	{
		internal static HashSet<long> pairs = new HashSet<long>();

		internal static List<Collider> Live()
		{
			var l = new List<Collider>();
			foreach (Component c in EngineHost.components)
			{
				var col = c as Collider;
				if (col != null && !col.destroyed && col.go.activeInHierarchy) l.Add(col);
			}
			return l;
		}

		// The nearest hit; triggers count, layer 2 (Ignore Raycast) does not.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default(RaycastHit);
			bool any = false;
			foreach (Collider c in Live())
			{
				RaycastHit h;
				if (c.go.layer != 2 && c.Raycast(ray, out h, maxDistance) && (!any || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					any = true;
				}
			}
			return any;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
		}

		// OnTriggerEnter when a box-shaped collider's bounds first overlap a trigger's.
		internal static void CheckTriggers()
		{
			// No Rigidbody is needed and only OnTriggerEnter is sent, while Unity needs a
			// Rigidbody on one side and also sends OnTriggerStay and OnTriggerExit.
			List<Collider> live = Live();
			var now = new HashSet<long>();
			var enter = new List<Collider>();
			foreach (Collider t in live)
			{
				if (!t.isTrigger) continue;
				foreach (Collider o in live)
				{
					if (o.go == t.go || !(o is BoxCollider || o is CharacterController) || !t.bounds.Intersects(o.bounds)) continue;
					int a = t.GetInstanceID(), b = o.GetInstanceID();
					long key = ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b);
					if (now.Add(key) && !pairs.Contains(key)) { enter.Add(t); enter.Add(o); }
				}
			}
			pairs = now;
			for (int i = 0; i < enter.Count; i += 2)
			{
				EngineHost.Send(enter[i].go, "OnTriggerEnter", enter[i + 1]);
				EngineHost.Send(enter[i + 1].go, "OnTriggerEnter", enter[i]);
			}
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Fixed at 60 and read-only, while Unity's fieldOfView can be set.
		/// </summary>
		public float fieldOfView { get; } = 60f;
		public float aspect => (float)Screen.width / Screen.height;

		public static Camera main
		{
			get
			{
				foreach (Component c in EngineHost.components)
				{
					var cam = c as Camera;
					if (cam != null && EngineHost.Live(cam) && cam.go.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		float Tan => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		// Screen (0,0) is bottom-left; perspective view along the camera's forward.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = (p.x / Screen.width * 2 - 1) * Tan * aspect, y = (p.y / Screen.height * 2 - 1) * Tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / (l.z * Tan * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * Tan) + 1) / 2 * Screen.height, l.z);
		}
	}
}
