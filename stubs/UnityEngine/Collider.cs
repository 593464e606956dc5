// Stand-in for Unity's Collider, BoxCollider and SphereCollider (UnityEngine): shapes placed by their Transform
// (position, rotation, lossy scale) that Physics uses for trigger overlaps and raycasts. A box is an oriented box,
// a sphere is scaled by the largest axis of its scale, as Unity does.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled
		{
			get { return this.m_Enabled; }
			set { this.m_Enabled = value; }
		}

		/// <summary>The Rigidbody on this object or the nearest parent, as Unity attaches it.</summary>
		public Rigidbody attachedRigidbody
		{
			get { return this.GetComponentInParent<Rigidbody>(); }
		}

		/// <summary>The world-space box around the shape.</summary>
		public Bounds bounds
		{
			get
			{
				OrientedBox box = this.GetWorldBox();
				Vector3 extents = new Vector3(
					Mathf.Abs(box.axisX.x) * box.extents.x + Mathf.Abs(box.axisY.x) * box.extents.y + Mathf.Abs(box.axisZ.x) * box.extents.z,
					Mathf.Abs(box.axisX.y) * box.extents.x + Mathf.Abs(box.axisY.y) * box.extents.y + Mathf.Abs(box.axisZ.y) * box.extents.z,
					Mathf.Abs(box.axisX.z) * box.extents.x + Mathf.Abs(box.axisY.z) * box.extents.y + Mathf.Abs(box.axisZ.z) * box.extents.z);
				return new Bounds(box.center, extents * 2f);
			}
		}

		/// <summary>True when the collider takes part in physics: enabled and on an active object.</summary>
		internal bool IsLive
		{
			get { return this && this.m_Enabled && this.gameObject.activeInHierarchy; }
		}

		/// <summary>The shape as an oriented box in world space (a sphere gives its enclosing box).</summary>
		internal virtual OrientedBox GetWorldBox()
		{
			Transform t = this.transform;
			return new OrientedBox(t.position, t.rotation, Vector3.zero);
		}

		/// <summary>Nearest hit of the ray with the shape at a distance in [0, maxDistance]; a ray starting inside misses.</summary>
		internal virtual bool RaycastShape(Ray ray, float maxDistance, out float distance)
		{
			return this.GetWorldBox().Raycast(ray, maxDistance, out distance);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override OrientedBox GetWorldBox()
		{
			Transform t = this.transform;
			Vector3 scale = t.lossyScale;
			Vector3 extents = new Vector3(
				Mathf.Abs(this.size.x * scale.x),
				Mathf.Abs(this.size.y * scale.y),
				Mathf.Abs(this.size.z * scale.z)) * 0.5f;
			return new OrientedBox(t.TransformPoint(this.center), t.rotation, extents);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 WorldCenter
		{
			get { return this.transform.TransformPoint(this.center); }
		}

		internal float WorldRadius
		{
			get
			{
				Vector3 s = this.transform.lossyScale;
				return Mathf.Abs(this.radius) * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		internal override OrientedBox GetWorldBox()
		{
			float r = this.WorldRadius;
			return new OrientedBox(this.WorldCenter, Quaternion.identity, new Vector3(r, r, r));
		}

		internal override bool RaycastShape(Ray ray, float maxDistance, out float distance)
		{
			distance = 0f;
			Vector3 c = this.WorldCenter;
			float r = this.WorldRadius;
			Vector3 d = ray.direction;
			Vector3 m = ray.origin - c;
			float b = Vector3.Dot(m, d);
			float cc = Vector3.Dot(m, m) - r * r;
			if (cc <= 0f)
			{
				// The ray starts inside the sphere.
				return false;
			}
			if (b > 0f)
			{
				return false;
			}
			float disc = b * b - cc;
			if (disc < 0f)
			{
				return false;
			}
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0f || t > maxDistance)
			{
				return false;
			}
			distance = t;
			return true;
		}
	}

	/// <summary>A box in world space: its center, three unit axes and the half lengths along them.</summary>
	internal struct OrientedBox
	{
		public Vector3 center;
		public Vector3 axisX;
		public Vector3 axisY;
		public Vector3 axisZ;
		public Vector3 extents;

		public OrientedBox(Vector3 center, Quaternion rotation, Vector3 extents)
		{
			this.center = center;
			this.axisX = rotation * Vector3.right;
			this.axisY = rotation * Vector3.up;
			this.axisZ = rotation * Vector3.forward;
			this.extents = extents;
		}

		public Vector3 Axis(int i)
		{
			return i == 0 ? this.axisX : (i == 1 ? this.axisY : this.axisZ);
		}

		public float Extent(int i)
		{
			return i == 0 ? this.extents.x : (i == 1 ? this.extents.y : this.extents.z);
		}

		/// <summary>Half the length of the box's shadow on a unit axis.</summary>
		public float ProjectedRadius(Vector3 axis)
		{
			return this.extents.x * Mathf.Abs(Vector3.Dot(this.axisX, axis))
				+ this.extents.y * Mathf.Abs(Vector3.Dot(this.axisY, axis))
				+ this.extents.z * Mathf.Abs(Vector3.Dot(this.axisZ, axis));
		}

		/// <summary>The point of the box closest to p.</summary>
		public Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 d = p - this.center;
			Vector3 q = this.center;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = this.Axis(i);
				float e = this.Extent(i);
				q += axis * Mathf.Clamp(Vector3.Dot(d, axis), -e, e);
			}
			return q;
		}

		/// <summary>Separating-axis test of two oriented boxes (touching counts as overlapping).</summary>
		public bool Overlaps(OrientedBox other)
		{
			Vector3 between = other.center - this.center;
			for (int i = 0; i < 3; i++)
			{
				if (Separates(this.Axis(i), between, this, other) || Separates(other.Axis(i), between, this, other))
				{
					return false;
				}
			}
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					Vector3 axis = Vector3.Cross(this.Axis(i), other.Axis(j));
					float length = axis.magnitude;
					if (length < 1e-6f)
					{
						// Parallel edges: the face axes above already decide.
						continue;
					}
					if (Separates(axis / length, between, this, other))
					{
						return false;
					}
				}
			}
			return true;
		}

		private static bool Separates(Vector3 axis, Vector3 between, OrientedBox a, OrientedBox b)
		{
			return Mathf.Abs(Vector3.Dot(between, axis)) > a.ProjectedRadius(axis) + b.ProjectedRadius(axis);
		}

		/// <summary>Slab test in the box's frame; a ray starting inside misses, as in Unity.</summary>
		public bool Raycast(Ray ray, float maxDistance, out float distance)
		{
			distance = 0f;
			Vector3 rel = ray.origin - this.center;
			float tEnter = float.NegativeInfinity;
			float tExit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = this.Axis(i);
				float e = this.Extent(i);
				float o = Vector3.Dot(rel, axis);
				float d = Vector3.Dot(ray.direction, axis);
				if (Mathf.Abs(d) < 1e-9f)
				{
					if (o < -e || o > e)
					{
						return false;
					}
					continue;
				}
				float t1 = (-e - o) / d;
				float t2 = (e - o) / d;
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				if (t1 > tEnter)
				{
					tEnter = t1;
				}
				if (t2 < tExit)
				{
					tExit = t2;
				}
				if (tEnter > tExit)
				{
					return false;
				}
			}
			if (tEnter < 0f || tEnter > maxDistance)
			{
				return false;
			}
			distance = tEnter;
			return true;
		}
	}
}
