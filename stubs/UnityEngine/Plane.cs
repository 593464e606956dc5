// Stand-in for Unity's Plane (UnityEngine): a plane as unit normal and distance (points p with Dot(normal, p) + distance = 0).
using System;

namespace UnityEngine
{
	public struct Plane
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = inNormal.normalized;
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}

		// enter is the distance along the ray to the plane; false when the ray is parallel or the plane lies behind it
		// (then enter is 0 for parallel, or the negative distance).
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal);
			float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (MathF.Abs(vdot) < 1e-6f)
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}
	}
}
