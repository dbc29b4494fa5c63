/*
 * Engine stand-in (Unity 4 API): the plain physics. Rigidbodies fall with gravity, take forces and
 * torques and turn with their angular velocity; box and sphere colliders are axis-aligned volumes in
 * world space that push bodies out, bounce them with damping and let them slide, roll and come to
 * rest; collision and trigger messages go to both sides; rays hit the nearest collider.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity, angularVelocity;
		internal Vector3 force, torque;
		internal float maxAngularVelocity = 7f;

		/* Forces act over one physics step of 0.02 s, as when the engine applies them. */
		public void AddForce(Vector3 f) { force += f; }
		public void AddForce(float x, float y, float z) { force += new Vector3(x, y, z); }
		public void AddTorque(Vector3 t) { torque += t; }
		public void AddTorque(float x, float y, float z) { torque += new Vector3(x, y, z); }
		public void AddRelativeTorque(float x, float y, float z) { torque += transform.rotation * new Vector3(x, y, z); }
		public void SetMaxAngularVelocity(float a) { maxAngularVelocity = a; }
	}

	public partial class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/* The rigidbody on this object or the nearest parent. */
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

		internal virtual Physics.Shape shape { get { return new Physics.Shape { center = transform.position }; } }
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/* The world box around the turned and scaled box. */
		internal override Physics.Shape shape
		{
			get
			{
				Transform t = transform;
				Vector3 c = t.TransformPoint(center);
				Vector3 ax = t.TransformPoint(center + new Vector3(size.x / 2, 0, 0)) - c;
				Vector3 ay = t.TransformPoint(center + new Vector3(0, size.y / 2, 0)) - c;
				Vector3 az = t.TransformPoint(center + new Vector3(0, 0, size.z / 2)) - c;
				Vector3 e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
					Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
				return new Physics.Shape { center = c, extents = e };
			}
		}
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Physics.Shape shape
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Physics.Shape { center = transform.TransformPoint(center), extents = new Vector3(r, r, r), radius = r, sphere = true };
			}
		}
	}

	public partial class Collision
	{
		public Collider collider;

		public Transform transform { get { Rigidbody r = collider.attachedRigidbody; return r != null ? r.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public partial struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				Rigidbody r = collider.attachedRigidbody;
				return r != null ? r.transform : collider.transform;
			}
		}
	}

	public static partial class Physics
	{
		internal struct Shape
		{
			public Vector3 center, extents;
			public float radius;
			public bool sphere;
		}

		const float Gravity = -9.81f, Bounce = 0.4f, BounceSpeed = 1f, Friction = 0.5f, RollDrag = 2f, Skin = 0.01f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity); }

		/* The nearest enabled collider (triggers too) that the ray enters within maxDistance; one holding (or touching) the origin is not hit, nor one on layer 2 (Ignore Raycast). */
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = Mathf.Infinity;
			foreach (GameObject go in Host.AllObjects)
			{
				if (!go.activeInHierarchy || go.layer == 2) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					float dist = Enter(c.shape, origin, d);
					if (dist <= 0 || dist > maxDistance || dist >= best) continue;
					best = dist;
					hitInfo = new RaycastHit { point = origin + d * dist, distance = dist, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		/* Distance at which the ray enters the shape (slab test for boxes), -1 when it misses or starts inside. */
		static float Enter(Shape s, Vector3 o, Vector3 d)
		{
			Vector3 oc = o - s.center;
			if (s.sphere)
			{
				float b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - s.radius * s.radius, disc = b * b - c;
				if (c < 0 || disc < 0) return -1;
				return -b - Mathf.Sqrt(disc);
			}
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					if (Mathf.Abs(oc[i]) > s.extents[i]) return -1;
					continue;
				}
				float t1 = (-s.extents[i] - oc[i]) / d[i], t2 = (s.extents[i] - oc[i]) / d[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near > far || near < 0 ? -1 : near;
		}

		/* One frame: every body on an active object moves; then the collision and trigger messages go out. */
		internal static void Simulate(float dt)
		{
			if (dt <= 0) return;
			List<Collider> colliders = new List<Collider>();
			List<Shape> shapes = new List<Shape>();
			List<Rigidbody> owners = new List<Rigidbody>(), bodies = new List<Rigidbody>();
			foreach (GameObject go in Host.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					colliders.Add(c);
					shapes.Add(c.shape);
					owners.Add(c.attachedRigidbody);
				}
				Rigidbody r = go.GetComponent<Rigidbody>();
				if (r != null) bodies.Add(r);
			}
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			foreach (Rigidbody body in bodies) Move(body, dt, colliders, shapes, owners, now);

			HashSet<(Collider, Collider)> before = touching;
			touching = new HashSet<(Collider, Collider)>(now);
			foreach ((Collider, Collider) pair in now)
			{
				Collider a = pair.Item1, b = pair.Item2;
				bool stay = before.Contains(pair);
				if (a.isTrigger || b.isTrigger)
				{
					if (stay) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
					continue;
				}
				string message = stay ? "OnCollisionStay" : "OnCollisionEnter";
				a.gameObject.SendMessage(message, new Collision { collider = b });
				b.gameObject.SendMessage(message, new Collision { collider = a });
			}
		}

		/* Forces, then gravity and movement in steps short enough not to pass through thin walls. */
		static void Move(Rigidbody body, float dt, List<Collider> colliders, List<Shape> shapes, List<Rigidbody> owners, List<(Collider, Collider)> now)
		{
			Transform t = body.transform;
			Collider own = null;
			foreach (Collider c in body.GetComponents<Collider>()) if (c.enabled) { own = c; break; }
			Shape me = own == null ? new Shape() : own.shape;
			float r = me.sphere ? me.radius : Mathf.Max(me.extents.x, Mathf.Max(me.extents.y, me.extents.z));
			if (r <= 0) r = 0.5f;
			float m = body.mass > 0 ? body.mass : 1f;
			body.velocity += body.force * (Time.fixedDeltaTime / m);
			body.angularVelocity += body.torque * (Time.fixedDeltaTime / (0.4f * m * r * r));
			body.force = body.torque = Vector3.zero;

			int steps = Mathf.Clamp((int)Mathf.Ceil(body.velocity.magnitude * dt / Mathf.Min(0.1f, r / 2)), 1, 200);
			float h = dt / steps;
			bool grounded = false;
			for (int s = 0; s < steps; s++)
			{
				body.velocity += new Vector3(0, Gravity * h, 0);
				if (body.angularVelocity.magnitude > body.maxAngularVelocity) body.angularVelocity = body.angularVelocity.normalized * body.maxAngularVelocity;
				t.position += body.velocity * h;
				float turn = body.angularVelocity.magnitude * h * Mathf.Rad2Deg;
				if (turn > 0) t.rotation = Unit(Quaternion.AngleAxis(turn, body.angularVelocity) * t.rotation);
				if (own == null) continue;
				me = own.shape;
				for (int i = 0; i < colliders.Count; i++)
				{
					if (owners[i] == body) continue;
					Vector3 n;
					float depth = Depth(me, shapes[i], out n);
					if (depth < -Skin) continue;
					if (!now.Contains((own, colliders[i]))) now.Add((own, colliders[i]));
					if (own.isTrigger || colliders[i].isTrigger || depth < 0) continue;
					t.position += n * depth;
					me.center += n * depth;
					grounded |= n.y > 0.5f;
					Hit(body, n, r);
				}
			}
			if (!grounded) return;
			// rolling on the ground slows the ball down until it lies still
			body.velocity = Slow(body.velocity, (RollDrag + body.velocity.magnitude / 2) * dt);
			body.angularVelocity = Slow(body.angularVelocity, (RollDrag / r + body.angularVelocity.magnitude / 2) * dt);
			if (body.velocity.magnitude < 0.1f && body.angularVelocity.magnitude < 0.5f)
			{
				// at rest: still for good, one half (local up or down) facing up
				body.velocity = body.angularVelocity = Vector3.zero;
				Vector3 up = t.up, axis = Vector3.Cross(up, up.y >= 0 ? Vector3.up : Vector3.down);
				if (axis.magnitude > 1e-6f) t.rotation = Quaternion.AngleAxis(Mathf.Atan2(axis.magnitude, Mathf.Abs(up.y)) * Mathf.Rad2Deg, axis) * t.rotation;
			}
		}

		/* How deep body shape a sinks into shape b (negative: the gap) and the normal that pushes it out. */
		static float Depth(Shape a, Shape b, out Vector3 n)
		{
			Vector3 d = a.center - b.center;
			if (a.sphere && b.sphere)
			{
				float dist = d.magnitude;
				n = dist > 1e-6f ? d / dist : Vector3.up;
				return a.radius + b.radius - dist;
			}
			if (a.sphere)
			{
				Vector3 off = d - new Vector3(Mathf.Clamp(d.x, -b.extents.x, b.extents.x), Mathf.Clamp(d.y, -b.extents.y, b.extents.y), Mathf.Clamp(d.z, -b.extents.z, b.extents.z));
				float dist = off.magnitude;
				if (dist > 1e-6f)
				{
					n = off / dist;
					return a.radius - dist;
				}
			}
			// two boxes, or a centre inside the box: out along the axis of least overlap
			float best = float.MaxValue;
			n = Vector3.up;
			for (int i = 0; i < 3; i++)
			{
				float overlap = a.extents[i] + b.extents[i] - Mathf.Abs(d[i]);
				if (overlap >= best) continue;
				best = overlap;
				n = Vector3.zero;
				n[i] = d[i] >= 0 ? 1 : -1;
			}
			return best;
		}

		/* Bounce (only from a real impact) and friction at the contact point, which turns sliding into rolling. */
		static void Hit(Rigidbody body, Vector3 n, float r)
		{
			Vector3 v = body.velocity;
			float vn = Vector3.Dot(v, n);
			if (vn >= 0) return;
			float push = -vn * (vn < -BounceSpeed ? 1 + Bounce : 1);
			v += n * push;
			Vector3 arm = n * -r;
			Vector3 slip = v + Vector3.Cross(body.angularVelocity, arm);
			slip -= n * Vector3.Dot(slip, n);
			Vector3 j = slip / -3.5f;
			if (j.magnitude > Friction * push) j = j.normalized * (Friction * push);
			body.velocity = v + j;
			body.angularVelocity += Vector3.Cross(arm, j) / (0.4f * r * r);
		}

		static Vector3 Slow(Vector3 v, float by) { return v.magnitude <= by ? Vector3.zero : v - v.normalized * by; }

		static Quaternion Unit(Quaternion q)
		{
			float m = Mathf.Sqrt(Quaternion.Dot(q, q));
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}
}
