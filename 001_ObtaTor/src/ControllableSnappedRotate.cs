/*
 * Snaps the target's z rotation to 45 degree steps picked by the on-screen drag direction while a
 * finger is held. Short drags reset the goal to zero, and the target slerps a fixed fraction
 * toward the goal on each held frame.
 */
using UnityEngine;
using Lean.Touch;

[ExecuteInEditMode]
public class ControllableSnappedRotate : Controllable
{
	public Rigidbody target;
	public Transform visual;

	[Range(45, 180)]
	public int rotationValue;

	public Transform touchVisual;
	public Transform rotateIcon;

	/// <summary>
	/// The goal rotation is kept across frames so it can ease between snapped steps.
	/// </summary>
	private Quaternion targetRotation = new Quaternion();

	private void Start()
	{
		targetRotation = Quaternion.Euler(Vector3.zero);
	}

	private void OnEnable()
	{
		GameInput.Instance.OnStartShootingCannons += GameInput_OnStartShootingCannons;
		GameInput.Instance.OnStopShootingCannons += GameInput_OnStopShootingCannons;

		rotateIcon.gameObject.SetActive(true);
	}


	private void OnDisable()
	{
		GameInput.Instance.OnStartShootingCannons -= GameInput_OnStartShootingCannons;
		GameInput.Instance.OnStopShootingCannons -= GameInput_OnStopShootingCannons;

		rotateIcon.gameObject.SetActive(false);
	}

	private void GameInput_OnStartShootingCannons()
	{
		if (!killed)
			rotateIcon.gameObject.SetActive(true);
	}

	private void GameInput_OnStopShootingCannons()
	{
		rotateIcon.gameObject.SetActive(false);
	}

	public override void OnFingerHeld(LeanFinger finger)
	{
		Vector2 touchPos = GetWorldPositionOnScenePlane(finger.ScreenPosition, transform.position.z);

		touchVisual.position = new Vector3(touchPos.x, touchPos.y, touchVisual.position.z);

		Vector2 delta = new Vector2(
			finger.StartScreenPosition.x - finger.LastScreenPosition.x,
			finger.StartScreenPosition.y - finger.LastScreenPosition.y
		);

		// 512 is the squared length, so a drag must be longer than about 22.6 pixels; shorter
		// drags send the goal back to zero.
		if (delta.sqrMagnitude > 512)
		{
			// The drag's angle from the screen's horizontal.
			float angle = Vector2.Angle(finger.LastScreenPosition - finger.StartScreenPosition, Vector2.right);

			// An exactly horizontal drag leaves the goal as it was.
			if (finger.LastScreenPosition.y != finger.StartScreenPosition.y)
			{
				if (finger.LastScreenPosition.y < finger.StartScreenPosition.y)
					angle = 360 - angle;

				// Ceil rounds up to the next step: 100 degrees gives 2.22, then 3, so the step is
				// 135. The goal only moves halfway toward that step each frame.
				targetRotation = Quaternion.Lerp(targetRotation, Quaternion.Euler(new Vector3(0, 0, Mathf.Ceil(angle / 45) * 45)), 0.5f);
			}
		}
		else
		{
			targetRotation = Quaternion.Euler(Vector3.zero);
		}

		// The slerp fraction is rotationValue / 180, so the range 45..180 gives 0.25..1. At 180
		// the target jumps straight to the goal.
		target.transform.transform.rotation = Quaternion.Slerp(target.transform.transform.rotation, targetRotation, (1f / (180f / rotationValue)));
	}

    public override void Randomize()
    {
	}

	private void OnValidate()
	{
		visual.localRotation = Quaternion.Euler(0, 0, -90);
	}
}
