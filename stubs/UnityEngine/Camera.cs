// Stand-in for Unity's Camera (UnityEngine): a perspective camera placed by its Transform,
// looking down its +z, with a vertical field of view, rendering to the whole screen (Screen.width x Screen.height).
// It converts between world, viewport and screen points and makes rays; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

		/// <summary>The first enabled camera on an active object tagged "MainCamera", else the first enabled camera, else the first camera.</summary>
		public static Camera main
		{
			get
			{
				Camera[] cameras = Object.FindObjectsOfType<Camera>();
				for (int i = 0; i < cameras.Length; i++)
				{
					Camera c = cameras[i];
					if (c && c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				for (int i = 0; i < cameras.Length; i++)
				{
					if (cameras[i] && cameras[i].isActiveAndEnabled)
					{
						return cameras[i];
					}
				}
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}

		/// <summary>Every enabled camera on an active object.</summary>
		public static Camera[] allCameras
		{
			get
			{
				Camera[] cameras = Object.FindObjectsOfType<Camera>();
				List<Camera> result = new List<Camera>();
				for (int i = 0; i < cameras.Length; i++)
				{
					if (cameras[i] && cameras[i].isActiveAndEnabled)
					{
						result.Add(cameras[i]);
					}
				}
				return result.ToArray();
			}
		}

		public int pixelWidth
		{
			get { return Mathf.Max(1, Screen.width); }
		}

		public int pixelHeight
		{
			get { return Mathf.Max(1, Screen.height); }
		}

		public float aspect
		{
			get { return this.pixelWidth / (float)this.pixelHeight; }
		}

		// Half the height of the view at depth 1.
		private float HalfHeightAtUnitDepth
		{
			get { return Mathf.Tan(this.fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		// Camera space: x right, y up, z forward (depth), unscaled.
		private Vector3 CameraToWorld(Vector3 local)
		{
			return this.transform.position + this.transform.rotation * local;
		}

		private Vector3 WorldToCamera(Vector3 world)
		{
			return Quaternion.Inverse(this.transform.rotation) * (world - this.transform.position);
		}

		/// <summary>Viewport (0..1 across the screen, z = depth in front of the camera) to world.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = this.HalfHeightAtUnitDepth * position.z;
			float halfWidth = halfHeight * this.aspect;
			Vector3 local = new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * halfHeight, position.z);
			return this.CameraToWorld(local);
		}

		/// <summary>World to viewport (0..1 across the screen, z = depth in front of the camera).</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = this.WorldToCamera(position);
			float depth = local.z;
			if (Mathf.Abs(depth) < 1e-7f)
			{
				depth = 1e-7f;
			}
			float halfHeight = this.HalfHeightAtUnitDepth * depth;
			float halfWidth = halfHeight * this.aspect;
			return new Vector3(local.x / halfWidth * 0.5f + 0.5f, local.y / halfHeight * 0.5f + 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = this.WorldToViewportPoint(position);
			return new Vector3(v.x * this.pixelWidth, v.y * this.pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return this.ViewportToWorldPoint(this.ScreenToViewportPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / this.pixelWidth, position.y / this.pixelHeight, position.z);
		}

		/// <summary>A ray from the near plane through the viewport point.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 onNear = this.ViewportToWorldPoint(new Vector3(position.x, position.y, this.nearClipPlane));
			return new Ray(onNear, (onNear - this.transform.position).normalized);
		}

		/// <summary>A ray from the near plane through the screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return this.ViewportPointToRay(this.ScreenToViewportPoint(position));
		}
	}
}
