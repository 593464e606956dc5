// Stand-in for Lean Touch's LeanFinger (namespace Lean.Touch): one finger on the screen, with its screen positions
// (start, last, current) and state, and rays / world points through a camera (Camera.main by default).
using UnityEngine;

namespace Lean.Touch
{
	public class LeanFinger
	{
		/// <summary>True while the finger touches the screen this frame.</summary>
		public bool Set;

		/// <summary>Where the finger went down.</summary>
		public Vector2 StartScreenPosition;

		/// <summary>Where it was the frame before.</summary>
		public Vector2 LastScreenPosition;

		/// <summary>Where it is now.</summary>
		public Vector2 ScreenPosition;

		/// <summary>
		/// The start point in the world on the plane through the world origin that faces the main camera
		/// (at that plane's depth from the camera).
		/// </summary>
		public Vector3 StartWorldPosition
		{
			get
			{
				Camera camera = Camera.main;
				if (camera == null)
				{
					Debug.LogError("LeanFinger.StartWorldPosition: no camera");
					return default(Vector3);
				}
				Vector3 p = camera.transform.position;
				Vector3 f = camera.transform.forward;
				float depth = -(p.x * f.x + p.y * f.y + p.z * f.z);
				return GetWorldAt(StartScreenPosition, depth, camera);
			}
		}

		/// <summary>The ray from the camera (Camera.main by default) through the current screen position.</summary>
		public Ray GetRay(Camera camera = null)
		{
			if (camera == null) camera = Camera.main;
			if (camera == null)
			{
				Debug.LogError("LeanFinger.GetRay: no camera");
				return default(Ray);
			}
			return camera.ScreenPointToRay(new Vector3(ScreenPosition.x, ScreenPosition.y, 0f));
		}

		static Vector3 GetWorldAt(Vector2 screen, float distance, Camera camera)
		{
			if (camera == null) camera = Camera.main;
			if (camera == null)
			{
				Debug.LogError("LeanFinger: no camera");
				return default(Vector3);
			}
			return camera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, distance));
		}
	}
}
