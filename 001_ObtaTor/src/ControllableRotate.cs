/*
 * Turns the target rigidbody about the z axis toward the touch point while a finger is held, and
 * reports the drag to GameInput. The rotate icon is shown while the control is enabled, and the
 * cannon start and stop events then toggle it. Randomize tweens the target to a random z angle in
 * the -45..45 range over one second.
 */
using UnityEngine;
using Lean.Touch;
using DG.Tweening;

[ExecuteInEditMode]
public class ControllableRotate : Controllable
{
    public Rigidbody target;
    public Transform visual;

    [Range(1, 200)]
    public float rotationPerSecond;

    public Transform touchVisual;
    public Transform rotateIcon;

    private void Start()
    {
        // Start forces the target to 90 degrees about z, whatever rotation it was placed with in
        // the scene.
        target.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
    }

    private void OnEnable()
    {
        // These subscriptions are removed in OnDisable, so the handlers are registered only while
        // the control is enabled.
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
        // A killed control keeps its icon hidden when shooting starts.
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

        // This is the total drag in screen pixels since the finger went down, not the movement in
        // this frame.
        GameInput.Instance.OnRotateUpdate( new Vector2(
            finger.LastScreenPosition.x - finger.StartScreenPosition.x,
            finger.LastScreenPosition.y - finger.StartScreenPosition.y
        ));

        // Quaternion.Lerp clamps t to 1. With rotationPerSecond 30 at a deltaTime of 0.016, t is
        // 0.48 and the target covers about half the remaining turn each frame. At 100, t is 1.6,
        // so the target snaps straight to the goal.
        target.transform.rotation = Quaternion.Lerp( target.transform.rotation, GetTargetRotationFromPoint(touchPos), rotationPerSecond * Time.deltaTime);
    }

    public override void Randomize()
    {
        target.DORotate(new Vector3(0, 0, Random.Range(-45.0f, 45.0f)), 1.0f).SetEase(Ease.OutQuart);
    }

    private void OnValidate()
    {
        visual.localRotation = Quaternion.Euler(0, 0, -90);
    }
}
