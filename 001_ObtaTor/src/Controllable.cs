using Lean.Touch;
using UnityEngine;

public class Controllable : MonoBehaviour
{
    public bool canRandomize = false;

    /// <summary>
    /// World distance between the finger's start and this object before a held finger drags it.
    /// </summary>
    public float MovementThreshold = 0f;

    /// <summary>
    /// A killed piece keeps its rotate icon hidden.
    /// </summary>
    public bool killed = false;

    /// <summary>
    /// A finished piece is left out when the level randomizes its controllables.
    /// </summary>
    public bool finished = false;

    public bool IsBeingDragged { get; private set; }

    protected Color originalColor;
    private Renderer colorRenderer;

    /// <summary>
    /// True once a child renderer was found; its starting colour is kept in originalColor.
    /// </summary>
    protected bool MaterialColorSet
    {
        get
        {
            if (colorRenderer == null)
            {
                colorRenderer = GetComponentInChildren<Renderer>();
                if (colorRenderer != null)
                    originalColor = colorRenderer.material.color;
            }
            return colorRenderer != null;
        }
    }

    protected Color baseColor
    {
        set
        {
            if (MaterialColorSet)
                colorRenderer.material.color = value;
        }
    }

    public void SetDraggingState(bool dragging)
    {
        IsBeingDragged = dragging;
    }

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

    /// <summary>
    /// Rotation about z that points the x axis from this object towards the point.
    /// </summary>
    protected Quaternion GetTargetRotationFromPoint(Vector2 point)
    {
        Vector2 offset = point - new Vector2(transform.position.x, transform.position.y);

        return Quaternion.Euler(0, 0, Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg);
    }
}
