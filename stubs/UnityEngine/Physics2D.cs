// Stand-in for the Unity engine's 2D physics: boxes that never rotate, gravity, push-out along
// the axis of least overlap, trigger and collision messages and a ray cast. Nothing more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
		internal bool awake = true;

		public bool IsAwake() { return awake; }

		public void WakeUp() { awake = true; }

		public void Sleep() { awake = false; velocity = new Vector2(0, 0); }

		/// <summary>
		/// An asleep body is never woken by a contact here, unlike Unity, which wakes a body when
		/// another collides with it; only WakeUp starts it again.
		/// </summary>
		internal bool Dynamic { get { return awake && !isKinematic; } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal float X { get { return transform.position.x + offset.x; } }
		internal float Y { get { return transform.position.y + offset.y; } }
		internal float HalfWidth { get { return size.x * Math.Abs(transform.localScale.x) / 2; } }
		internal float HalfHeight { get { return size.y * Math.Abs(transform.localScale.y) / 2; } }
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		const float Gravity = -9.81f, Skin = 0.01f;
		static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> touching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();

		static List<BoxCollider2D> Colliders()
		{
			List<BoxCollider2D> list = new List<BoxCollider2D>();
			foreach (GameObject o in Engine.objects)
				foreach (Component c in o.components)
					if (c is BoxCollider2D && o.activeInHierarchy && ((BoxCollider2D)c).enabled) list.Add((BoxCollider2D)c);
			return list;
		}

		// The nearest collider the ray crosses, triggers included.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D c in Colliders())
			{
				// Distance counts in lengths of direction here, so a direction that is not of
				// length 1 scales the reach, unlike Unity, which measures in world units.
				float near = 0, far = distance;
				Clip(origin.x, direction.x, c.X, c.HalfWidth, ref near, ref far);
				Clip(origin.y, direction.y, c.Y, c.HalfHeight, ref near, ref far);
				if (near <= far)
				{
					hit.collider = c;
					distance = near;
				}
			}
			return hit;
		}

		static void Clip(float origin, float direction, float centre, float half, ref float near, ref float far)
		{
			if (direction == 0)
			{
				if (Math.Abs(origin - centre) > half) far = -1;
				return;
			}
			float t1 = (centre - half - origin) / direction, t2 = (centre + half - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
		}

		internal static void Reset() { touching.Clear(); }

		// One physics step: moves the awake bodies, pushes dynamic ones out of solid colliders and
		// sends the enter and exit messages.
		internal static void Step()
		{
			foreach (GameObject o in Engine.objects.ToArray())
			{
				Rigidbody2D body = o.GetComponent<Rigidbody2D>();
				if (body == null || !body.awake || !o.activeInHierarchy) continue;
				if (!body.isKinematic) body.velocity.y += Gravity * body.gravityScale * Engine.Step;
				o.transform.position.x += body.velocity.x * Engine.Step;
				o.transform.position.y += body.velocity.y * Engine.Step;
			}
			List<BoxCollider2D> colliders = Colliders();
			HashSet<Tuple<BoxCollider2D, BoxCollider2D>> now = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					BoxCollider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
					float ox = a.HalfWidth + b.HalfWidth - Math.Abs(a.X - b.X), oy = a.HalfHeight + b.HalfHeight - Math.Abs(a.Y - b.Y);
					if ((ra == null && rb == null) || ox < -Skin || oy < -Skin || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
					Tuple<BoxCollider2D, BoxCollider2D> pair = Tuple.Create(a, b);
					now.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && ra != null && ra.Dynamic) PushOut(ra, a, b, rb, ox, oy);
					else if (!trigger && rb != null && rb.Dynamic) PushOut(rb, b, a, ra, ox, oy);
					if (touching.Contains(pair)) continue;
					Send(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
				}
			// Trigger pairs that part get no message here, unlike Unity, which sends
			// OnTriggerExit2D; no Stay messages are sent either.
			foreach (Tuple<BoxCollider2D, BoxCollider2D> pair in touching)
				if (!now.Contains(pair) && !pair.Item1.isTrigger && !pair.Item2.isTrigger && !pair.Item1.destroyed && !pair.Item2.destroyed)
					Send(pair.Item1, pair.Item2, "OnCollisionExit2D");
			touching = now;
		}

		// The body leaves the other collider along the axis of least overlap and takes the other
		// body's speed on that axis, so it stands on a falling platform.
		static void PushOut(Rigidbody2D body, BoxCollider2D mine, BoxCollider2D other, Rigidbody2D otherBody, float ox, float oy)
		{
			Vector2 carried = otherBody != null && otherBody.awake ? otherBody.velocity : new Vector2(0, 0);
			if (ox < oy)
			{
				body.transform.position.x += Math.Max(ox, 0) * (mine.X < other.X ? -1 : 1);
				body.velocity.x = carried.x;
			}
			else
			{
				body.transform.position.y += Math.Max(oy, 0) * (mine.Y < other.Y ? -1 : 1);
				body.velocity.y = carried.y;
			}
		}

		static void Send(BoxCollider2D a, BoxCollider2D b, string message)
		{
			bool trigger = message == "OnTriggerEnter2D";
			a.gameObject.SendMessage(message, trigger ? (object)b : new Collision2D { collider = b }, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage(message, trigger ? (object)a : new Collision2D { collider = a }, SendMessageOptions.DontRequireReceiver);
		}
	}
}
