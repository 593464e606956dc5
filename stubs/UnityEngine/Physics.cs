// Stand-in for Unity's Physics (UnityEngine) with RaycastHit and Collision: the fixed-step simulation that the
// player loop calls after FixedUpdate (rigidbodies integrate, then trigger overlaps send OnTriggerEnter / Stay / Exit
// through SendMessage), and raycasts against box and sphere colliders. There is no collision response, so no
// collision messages are sent; Collision exists for the signatures of OnCollision* methods.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;

		public Collider collider
		{
			get { return this.m_Collider; }
		}
	}

	public class Collision
	{
		private readonly Collider m_Collider;

		public Collider collider
		{
			get { return this.m_Collider; }
		}

		public GameObject gameObject
		{
			get { return this.m_Collider != null ? this.m_Collider.gameObject : null; }
		}

		public Transform transform
		{
			get { return this.m_Collider != null ? this.m_Collider.transform : null; }
		}
	}

	public static class Physics
	{
		private static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity = DefaultGravity;

		// Trigger pairs that overlapped at the end of the last step, keyed by the two instance ids.
		private static Dictionary<long, TriggerPair> s_Touching = new Dictionary<long, TriggerPair>();

		static Physics()
		{
			EngineLoop.Resetting += OnEngineReset;
		}

		private static void OnEngineReset()
		{
			gravity = DefaultGravity;
			s_Touching = new Dictionary<long, TriggerPair>();
		}

		/// <summary>One physics step: integrate the bodies, then send the trigger messages.</summary>
		public static void Simulate(float step)
		{
			if (step <= 0f)
			{
				return;
			}
			Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
			for (int i = 0; i < bodies.Length; i++)
			{
				Rigidbody body = bodies[i];
				if (body && body.gameObject.activeInHierarchy)
				{
					body.Integrate(step, gravity);
				}
			}
			UpdateTriggers();
		}

		// ---- triggers ----

		private struct TriggerPair
		{
			public Collider a;
			public Collider b;
		}

		private sealed class Shape
		{
			public Collider collider;
			public Rigidbody body;
			public bool trigger;
			public bool isSphere;
			public Vector3 center;
			public float radius;
			public OrientedBox box;
			public Vector3 min;
			public Vector3 max;
		}

		private static Shape MakeShape(Collider c)
		{
			Shape s = new Shape();
			s.collider = c;
			s.body = c.attachedRigidbody;
			s.trigger = c.isTrigger;
			SphereCollider sphere = c as SphereCollider;
			if (sphere != null)
			{
				s.isSphere = true;
				s.center = sphere.WorldCenter;
				s.radius = sphere.WorldRadius;
				Vector3 r = new Vector3(s.radius, s.radius, s.radius);
				s.min = s.center - r;
				s.max = s.center + r;
			}
			else
			{
				s.box = c.GetWorldBox();
				Bounds b = c.bounds;
				s.center = s.box.center;
				s.min = b.min;
				s.max = b.max;
			}
			return s;
		}

		private static bool ShapesOverlap(Shape a, Shape b)
		{
			if (a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z)
			{
				return false;
			}
			if (a.isSphere && b.isSphere)
			{
				float r = a.radius + b.radius;
				return (a.center - b.center).sqrMagnitude <= r * r;
			}
			if (a.isSphere)
			{
				return SphereOverlapsBox(a, b.box);
			}
			if (b.isSphere)
			{
				return SphereOverlapsBox(b, a.box);
			}
			return a.box.Overlaps(b.box);
		}

		private static bool SphereOverlapsBox(Shape sphere, OrientedBox box)
		{
			Vector3 closest = box.ClosestPoint(sphere.center);
			return (closest - sphere.center).sqrMagnitude <= sphere.radius * sphere.radius;
		}

		private static long PairKey(Collider a, Collider b)
		{
			return ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
		}

		private static void UpdateTriggers()
		{
			Collider[] all = Object.FindObjectsOfType<Collider>();
			List<Shape> shapes = new List<Shape>(all.Length);
			for (int i = 0; i < all.Length; i++)
			{
				if (all[i] != null && all[i].IsLive)
				{
					shapes.Add(MakeShape(all[i]));
				}
			}
			// Sweep along x: only shapes whose x ranges meet are tested further.
			shapes.Sort((p, q) =>
			{
				int c = p.min.x.CompareTo(q.min.x);
				return c != 0 ? c : p.collider.GetInstanceID().CompareTo(q.collider.GetInstanceID());
			});

			List<TriggerPair> current = new List<TriggerPair>();
			for (int i = 0; i < shapes.Count; i++)
			{
				Shape a = shapes[i];
				for (int j = i + 1; j < shapes.Count; j++)
				{
					Shape b = shapes[j];
					if (b.min.x > a.max.x)
					{
						break;
					}
					if (!a.trigger && !b.trigger)
					{
						continue;
					}
					if (a.body == null && b.body == null)
					{
						continue;
					}
					if (a.body != null && a.body == b.body)
					{
						// Colliders of one body do not meet each other.
						continue;
					}
					if (!ShapesOverlap(a, b))
					{
						continue;
					}
					TriggerPair pair;
					if (a.collider.GetInstanceID() < b.collider.GetInstanceID())
					{
						pair.a = a.collider;
						pair.b = b.collider;
					}
					else
					{
						pair.a = b.collider;
						pair.b = a.collider;
					}
					current.Add(pair);
				}
			}

			Dictionary<long, TriggerPair> previous = s_Touching;
			Dictionary<long, TriggerPair> touching = new Dictionary<long, TriggerPair>();
			s_Touching = touching;
			for (int i = 0; i < current.Count; i++)
			{
				TriggerPair pair = current[i];
				long key = PairKey(pair.a, pair.b);
				touching[key] = pair;
				string message = previous.Remove(key) ? "OnTriggerStay" : "OnTriggerEnter";
				SendPair(pair, message);
			}
			foreach (KeyValuePair<long, TriggerPair> left in previous)
			{
				// A collider that was destroyed or switched off leaves without a message, as in Unity.
				SendPair(left.Value, "OnTriggerExit");
			}
		}

		private static void SendPair(TriggerPair pair, string message)
		{
			if (!pair.a.IsLive || !pair.b.IsLive)
			{
				return;
			}
			Send(pair.a, pair.b, message);
			if (!pair.a.IsLive || !pair.b.IsLive)
			{
				return;
			}
			Send(pair.b, pair.a, message);
		}

		/// <summary>Sends the message to the collider's object and, when the body sits on a parent, to the body's object.</summary>
		private static void Send(Collider self, Collider other, string message)
		{
			GameObject own = self.gameObject;
			Rigidbody body = self.attachedRigidbody;
			own.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != own && body.gameObject && other)
			{
				body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			}
		}

		// ---- raycasts ----

		/// <summary>The nearest hit of the ray with an enabled collider (triggers too, Unity's default) on an active object in the layer mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 direction = ray.direction;
			if (direction.sqrMagnitude < 1e-12f)
			{
				return false;
			}
			Ray unit = new Ray(ray.origin, direction.normalized);
			bool found = false;
			float best = float.PositiveInfinity;
			Collider[] all = Object.FindObjectsOfType<Collider>();
			for (int i = 0; i < all.Length; i++)
			{
				Collider c = all[i];
				if (c == null || !c.IsLive)
				{
					continue;
				}
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				float distance;
				if (c.RaycastShape(unit, maxDistance, out distance) && distance < best)
				{
					best = distance;
					found = true;
					hitInfo.m_Collider = c;
				}
			}
			return found;
		}
	}
}
