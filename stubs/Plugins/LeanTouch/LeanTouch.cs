// Stand-in for Lean Touch's LeanTouch component (namespace Lean.Touch): while one is active in the scene, its Update
// turns the device's finger into the static events OnFingerDown, OnFingerUpdate and OnFingerUp. The device is the
// host: it calls the stand-in-only LeanTouch.SetFinger(screenPosition, held) between frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
	public class LeanTouch : MonoBehaviour
	{
		/// <summary>Raised on the frame a finger goes down.</summary>
		public static event Action<LeanFinger> OnFingerDown;

		/// <summary>Raised every frame while a finger is held, including the frame it went down.</summary>
		public static event Action<LeanFinger> OnFingerUpdate;

		/// <summary>Raised on the frame after the finger was released.</summary>
		public static event Action<LeanFinger> OnFingerUp;

		static readonly List<LeanTouch> instances = new List<LeanTouch>();

		/// <summary>The finger on the screen (null when none).</summary>
		static LeanFinger finger;

		// What the device (the host) reported since the last frame.
		static bool deviceHeld;
		static Vector2 devicePosition;
		static bool downPending;
		static Vector2 downPosition;

		static LeanTouch()
		{
			EngineLoop.Resetting += Clear;
		}

		/// <summary>
		/// Stand-in only: the host's touch device. held = true puts the finger down at the screen point (or moves it
		/// there); false releases it (at that point). Takes effect on the next frame's LeanTouch.Update; a press and
		/// release between two frames still gives a down frame and then an up frame.
		/// </summary>
		public static void SetFinger(Vector2 screenPosition, bool held)
		{
			if (held && !deviceHeld && (finger == null || !finger.Set) && !downPending)
			{
				downPending = true;
				downPosition = screenPosition;
			}
			deviceHeld = held;
			devicePosition = screenPosition;
		}

		void OnEnable()
		{
			if (!instances.Contains(this)) instances.Add(this);
		}

		void OnDisable()
		{
			instances.Remove(this);
		}

		void Update()
		{
			// Only the first active LeanTouch reads the device, as with several in a scene.
			instances.RemoveAll(x => x == null);
			if (instances.Count == 0 || !ReferenceEquals(instances[0], this)) return;

			if (finger == null)
			{
				if (!downPending) return;
				downPending = false;
				finger = new LeanFinger
				{
					StartScreenPosition = downPosition,
					LastScreenPosition = downPosition,
					ScreenPosition = deviceHeld ? devicePosition : downPosition,
					Set = true
				};
				Raise(OnFingerDown, finger);
				Raise(OnFingerUpdate, finger);
				return;
			}

			finger.LastScreenPosition = finger.ScreenPosition;
			finger.ScreenPosition = devicePosition;
			if (deviceHeld || downPending)
			{
				downPending = false;
				finger.Set = true;
				Raise(OnFingerUpdate, finger);
				return;
			}
			finger.Set = false;
			LeanFinger released = finger;
			finger = null;
			Raise(OnFingerUp, released);
		}

		static void Raise(Action<LeanFinger> handler, LeanFinger f)
		{
			if (handler != null) handler(f);
		}

		/// <summary>The engine was reset: no finger, no device state, no listeners left from the old objects.</summary>
		static void Clear()
		{
			finger = null;
			deviceHeld = false;
			downPending = false;
			instances.Clear();
			OnFingerDown = null;
			OnFingerUpdate = null;
			OnFingerUp = null;
		}
	}
}
