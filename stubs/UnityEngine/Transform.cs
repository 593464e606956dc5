// Stand-in for Unity's Transform (UnityEngine): position, rotation and scale of a GameObject relative to its parent,
// the parent/children hierarchy with sibling order, Find by path, and the point/direction conversions between local and
// world space. World values are the parent's translation-rotation-scale applied to the local ones.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		// ---- hierarchy ----

		public Transform parent
		{
			get { return this.m_Parent; }
			set { this.SetParent(value, true); }
		}

		public void SetParent(Transform p)
		{
			this.SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == (object)this.m_Parent)
			{
				return;
			}
			if ((object)p != null && (p == this || p.IsChildOf(this)))
			{
				Debug.LogError("Cannot make " + this.name + " a child of itself or of its own child.");
				return;
			}
			Vector3 worldPos = this.position;
			Quaternion worldRot = this.rotation;
			Vector3 worldScale = this.lossyScale;
			bool wasActive = this.m_GameObject.activeInHierarchy;

			if (this.m_Parent != null)
			{
				this.m_Parent.m_Children.RemoveRef(this);
			}
			this.m_Parent = p;
			if ((object)p != null)
			{
				p.m_Children.Add(this);
			}
			if (worldPositionStays)
			{
				this.position = worldPos;
				this.rotation = worldRot;
				Vector3 parentScale = (object)p != null ? p.lossyScale : Vector3.one;
				this.m_LocalScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
			}
			Lifecycle.HierarchyActivityChanged(this.m_GameObject, wasActive);
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public int childCount
		{
			get { return this.m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= this.m_Children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return this.m_Children[index];
		}

		public Transform Find(string n)
		{
			if (n == null)
			{
				return null;
			}
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in current.m_Children)
				{
					if (!child.m_Destroyed && child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.m_Parent)
			{
				if ((object)t == (object)p)
				{
					return true;
				}
			}
			return false;
		}

		public int GetSiblingIndex()
		{
			return this.m_Parent != null ? this.m_Parent.m_Children.IndexOfRef(this) : Registry.RootIndex(this);
		}

		public void SetSiblingIndex(int index)
		{
			// In this stub a root transform keeps its place, unlike Unity, which reorders it among
			// the scene's root objects.
			if (this.m_Parent == null)
			{
				return;
			}
			List<Transform> siblings = this.m_Parent.m_Children;
			siblings.RemoveRef(this);
			siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
		}

		public void SetAsFirstSibling()
		{
			this.SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			this.SetSiblingIndex(int.MaxValue);
		}

		public IEnumerator GetEnumerator()
		{
			// Walks a copy so that children may be re-parented or destroyed while iterating.
			return this.m_Children.ToArray().GetEnumerator();
		}

		// ---- local pose ----

		public Vector3 localPosition
		{
			get { return this.GetLocalPosition(); }
			set { this.SetLocalPosition(value); }
		}

		// RectTransform keeps its position as anchoredPosition and derives the local position from it.
		internal virtual Vector3 GetLocalPosition()
		{
			return this.m_LocalPosition;
		}

		internal virtual void SetLocalPosition(Vector3 value)
		{
			this.m_LocalPosition = value;
		}

		public Quaternion localRotation
		{
			get { return this.m_LocalRotation; }
			set { this.m_LocalRotation = Normalized(value); }
		}

		public Vector3 localScale
		{
			get { return this.m_LocalScale; }
			set { this.m_LocalScale = value; }
		}

		private static Quaternion Normalized(Quaternion q)
		{
			float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (m < 1e-8f)
			{
				return Quaternion.identity;
			}
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		// ---- world pose ----

		public Vector3 position
		{
			get { return this.m_Parent != null ? this.m_Parent.TransformPoint(this.GetLocalPosition()) : this.GetLocalPosition(); }
			set { this.localPosition = this.m_Parent != null ? this.m_Parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return this.m_Parent != null ? this.m_Parent.rotation * this.m_LocalRotation : this.m_LocalRotation; }
			set { this.localRotation = this.m_Parent != null ? Quaternion.Inverse(this.m_Parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return this.rotation.eulerAngles; }
			set { this.rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = this.m_LocalScale;
				for (Transform t = this.m_Parent; t != null; t = t.m_Parent)
				{
					s = Vector3.Scale(s, t.m_LocalScale);
				}
				return s;
			}
		}

		public Vector3 forward
		{
			get { return this.rotation * Vector3.forward; }
		}

		public Vector3 up
		{
			get { return this.rotation * Vector3.up; }
		}

		public Vector3 right
		{
			get { return this.rotation * Vector3.right; }
		}

		// ---- conversions ----

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = this.GetLocalPosition() + this.m_LocalRotation * Vector3.Scale(this.m_LocalScale, p);
			return this.m_Parent != null ? this.m_Parent.TransformPoint(local) : local;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = this.m_Parent != null ? this.m_Parent.InverseTransformPoint(p) : p;
			Vector3 unrotated = Quaternion.Inverse(this.m_LocalRotation) * (inParent - this.GetLocalPosition());
			return InverseScale(unrotated, this.m_LocalScale);
		}

		public Vector3 TransformVector(Vector3 v)
		{
			Vector3 local = this.m_LocalRotation * Vector3.Scale(this.m_LocalScale, v);
			return this.m_Parent != null ? this.m_Parent.TransformVector(local) : local;
		}

		private static Vector3 InverseScale(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		// ---- motion ----

		/// <summary>Turns by Euler angles about the object's own axes.</summary>
		public void Rotate(Vector3 eulers)
		{
			this.localRotation = this.m_LocalRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			this.Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			this.position = point + q * (this.position - point);
			this.rotation = q * this.rotation;
		}

		public void LookAt(Transform target)
		{
			if (target != null)
			{
				this.LookAt(target.position, Vector3.up);
			}
		}

		private void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - this.position;
			if (dir.sqrMagnitude < 1e-12f)
			{
				return;
			}
			this.rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
