/*
 * Turns Lean Touch finger callbacks into actions on Controllable objects. Each touch is resolved
 * by a raycast from the finger's start position against selectableLayers. A Cannon toggles the
 * shared cannonsSetToShoot flag and raises its start or stop events. Any other controllable
 * becomes selectedControllable and receives the down, held and up callbacks until the finger is
 * released. Finger down also fires every cannon when the flag is set and the level allows firing.
 */
using UnityEngine;
using Lean.Touch;

public class GameInput : Singleton<GameInput> {

    public Controllable selectedControllable;

    public event System.Action OnActivatedControllable;
    public event System.Action OnStartShootingCannons;
    public event System.Action OnStopShootingCannons;

    public bool cannonsSetToShoot;

    public LayerMask selectableLayers;

    /// <summary>
    /// The last drag step a controllable reported.
    /// </summary>
    public Vector2 lastMoveDelta, lastRotateDelta;

    public void OnMoveUpdate(Vector2 delta) => lastMoveDelta = delta;

    public void OnRotateUpdate(Vector2 delta) => lastRotateDelta = delta;

    public void OnFingerDown(LeanFinger finger) {

        var controllable = GetControllableUnderFinger(finger);
        if (controllable != null) {
            if (controllable is Cannon) {
                if (OnActivatedControllable != null) OnActivatedControllable();
                SetCannonsShoot(true);
            } else {
                selectedControllable = controllable;
                controllable.OnFingerDown(finger);
            }
        }

        // Checked after the hit is handled, so touching a cannon sets the flag and fires in the
        // same call.
        if (cannonsSetToShoot && StaticHelper.levelController.CanFireCannons) {
            Cannon.FireAllCannons();
        }
    }

    public void OnFingerUp(LeanFinger finger) {
        // Releasing a selected controllable also clears the cannon flag. When nothing is selected,
        // only a release over a cannon clears it.
        if (selectedControllable != null) {
            selectedControllable.OnFingerUp(finger);
            selectedControllable.SetDraggingState(false);
            selectedControllable = null;
            SetCannonsShoot(false);
        } else {
            // The ray uses the finger's start position, so this finds what was first touched, not
            // where the finger lifted.
            var controllable = GetControllableUnderFinger(finger);
            if (controllable != null) {
                if (controllable is Cannon) {
                    SetCannonsShoot(false);
                }
            }
        }
    }

    public void OnFingerHeld(LeanFinger finger) {
        if (selectedControllable != null) {
            // Dragging starts once the finger's start point is MovementThreshold or more away from
            // the controllable. Nothing here sets it back to false before release.
            if (Vector3.Distance(finger.StartWorldPosition, selectedControllable.transform.position) >= selectedControllable.MovementThreshold) {
                selectedControllable.SetDraggingState(true);
            }
            if (selectedControllable.IsBeingDragged == true) {
                selectedControllable.OnFingerHeld(finger);
            }
        }
    }

    void SetCannonsShoot(bool shoot) {
        cannonsSetToShoot = shoot;
        // The flag is always stored, but the start and stop events are raised only while the level
        // allows firing.
        if (StaticHelper.levelController.CanFireCannons) {
            if (shoot == true) {
                if (OnStartShootingCannons != null) OnStartShootingCannons();
            } else {
                if (OnStopShootingCannons != null) OnStopShootingCannons();
            }
        }
    }

    Controllable GetControllableUnderFinger(LeanFinger finger) {
        var cam = StaticHelper.cameraController.GetOrFindMainCamera();
        var ray = cam.ScreenPointToRay(finger.StartScreenPosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, selectableLayers)) {
            var coll = hit.collider;
            var controllable = coll.GetComponentInParent<Controllable>();
            return controllable;
        }
        return null;
    }

}
