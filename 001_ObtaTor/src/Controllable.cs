using Lean.Touch;
using UnityEngine;

public class Controllable : MonoBehaviour
{
    public bool canRandomize = false;

    public virtual void OnFingerDown(LeanFinger finger)
    {
    }

    public virtual void OnFingerHeld(LeanFinger finger)
    {
    }

    public virtual void OnFingerUp(LeanFinger finger)
    {
    }

    public virtual void Randomize()
    {
    }

    /// <summary>
    /// Projects a screen point onto the plane z = zValue through a temporary finger ray.
    /// </summary>
    public Vector3 GetWorldPositionOnScenePlane(Vector2 screenPos, float zValue = default)
    {
        var plane = new Plane(new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, zValue));

        LeanFinger _LeanFinger = new LeanFinger();

        _LeanFinger.LastScreenPosition = screenPos;
        _LeanFinger.ScreenPosition = screenPos;

        // Raycast result is ignored; if the ray misses, enter is 0 and the ray origin comes back.
        plane.Raycast(_LeanFinger.GetRay(), out float enter);

        return _LeanFinger.GetRay().GetPoint(enter);
    }
}
