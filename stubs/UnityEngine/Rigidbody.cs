// Stand-in for Unity's Rigidbody (UnityEngine) with ForceMode, RigidbodyConstraints and CollisionDetectionMode:
// a body that Physics.Simulate integrates each fixed step (gravity, accumulated forces, velocity, angular velocity,
// frozen axes). It keeps its pose in its Transform; there is no collision response.
using System;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		VelocityChange = 2
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	public enum CollisionDetectionMode
	{
		Continuous = 1
	}

	public class Rigidbody : Component
	{
		// Unity's default limit on angular speed (radians per second).
		private const float MaxAngularSpeed = 7f;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;

		[SerializeField] private float m_Mass = 1f;

		// Force (mass divided) gathered since the last step, in world units per second squared.
		[SerializeField] private Vector3 m_PendingAcceleration;
		[SerializeField] private bool m_HasPendingPosition;
		[SerializeField] private Vector3 m_PendingPosition;
		[SerializeField] private bool m_HasPendingRotation;
		[SerializeField] private Quaternion m_PendingRotation;

		public float mass
		{
			get { return this.m_Mass; }
			set { this.m_Mass = Mathf.Max(value, 1e-7f); }
		}

		public Vector3 position
		{
			get { return this.transform.position; }
			set { this.transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return this.transform.rotation; }
			set { this.transform.rotation = value; }
		}

		public void AddForce(Vector3 force)
		{
			this.AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (this.isKinematic)
			{
				return;
			}
			switch (mode)
			{
				case ForceMode.Force:
					this.m_PendingAcceleration += force / this.m_Mass;
					break;
				case ForceMode.VelocityChange:
					this.velocity += force;
					break;
			}
		}

		/// <summary>Moves the body to the position during the next physics step.</summary>
		public void MovePosition(Vector3 position)
		{
			this.m_HasPendingPosition = true;
			this.m_PendingPosition = position;
		}

		/// <summary>Turns the body to the rotation during the next physics step.</summary>
		public void MoveRotation(Quaternion rot)
		{
			this.m_HasPendingRotation = true;
			this.m_PendingRotation = rot;
		}

		/// <summary>One physics step of this body (called by Physics.Simulate).</summary>
		internal void Integrate(float dt, Vector3 gravity)
		{
			if (this.m_HasPendingPosition)
			{
				this.m_HasPendingPosition = false;
				this.transform.position = this.m_PendingPosition;
			}
			if (this.m_HasPendingRotation)
			{
				this.m_HasPendingRotation = false;
				this.transform.rotation = this.m_PendingRotation;
			}

			Vector3 acceleration = this.m_PendingAcceleration;
			this.m_PendingAcceleration = Vector3.zero;

			if (this.isKinematic)
			{
				return;
			}

			if (this.useGravity)
			{
				acceleration += gravity;
			}

			Vector3 v = this.velocity + acceleration * dt;
			v = FreezeAxes(v, this.constraints, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			this.velocity = v;

			Vector3 w = this.angularVelocity;
			w = FreezeAxes(w, this.constraints, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			if (w.magnitude > MaxAngularSpeed)
			{
				w = w.normalized * MaxAngularSpeed;
			}
			this.angularVelocity = w;

			if (v != Vector3.zero)
			{
				this.transform.position = this.transform.position + v * dt;
			}

			float angularSpeed = w.magnitude;
			if (angularSpeed > 0f)
			{
				Quaternion turn = Quaternion.AngleAxis(angularSpeed * dt * Mathf.Rad2Deg, w / angularSpeed);
				this.transform.rotation = turn * this.transform.rotation;
			}
		}

		private static Vector3 FreezeAxes(Vector3 v, RigidbodyConstraints constraints, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
		{
			if ((constraints & x) != 0)
			{
				v.x = 0f;
			}
			if ((constraints & y) != 0)
			{
				v.y = 0f;
			}
			if ((constraints & z) != 0)
			{
				v.z = 0f;
			}
			return v;
		}
	}
}
