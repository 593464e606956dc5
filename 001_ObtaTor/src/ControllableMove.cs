using UnityEngine;
using Lean.Touch;
#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class ControllableMove : Controllable
{
    public Rigidbody target;

    [Range(0.01f, 15.0f)]
    public float length = 4.8f;

    public float rotation;

    public enum eSideState
    {
        left,
        right
    }

    /// <summary>
    /// End of the line that ClampTargetPosition puts the target on.
    /// </summary>
    public eSideState sideState;

    private Vector2 startWorldOffset;
    private float startRotation, initialRotationOffset;

    [Header("Visual")]
    public Transform visualLeft;
    public Transform visualCenter;
    public Transform visualRight;
    public SphereCollider touchCollider;
    public Transform touchVisual;

    private void Awake()
    {
        startWorldOffset    = new Vector2(transform.position.x, transform.position.y);
        startRotation       = target.transform.rotation.eulerAngles.z;
        initialRotationOffset = rotation;

        touchCollider.radius     = 2.0f;
        touchVisual.localScale   = new Vector3(2.0f, 2.0f, 1.0f);
    }

    public override void OnFingerDown(LeanFinger finger)
    {
        Color white = Color.white;

        if (MaterialColorSet) baseColor = white;
    }

    public override void OnFingerHeld(LeanFinger finger)
    {
        touchCollider.enabled  = false;
        Vector3 worldPos       = GetWorldPositionOnScenePlane(finger.ScreenPosition, transform.position.z);

        GameInput.Instance.OnMoveUpdate( new Vector2(
                    finger.LastScreenPosition.x - finger.StartScreenPosition.x,
                    finger.LastScreenPosition.y - finger.StartScreenPosition.y
                ));

        Vector2 finalPos       = FindNearestPointOnLine(new Vector2(worldPos.x, worldPos.y));

        MoveTargetToPoint(finalPos, false);
        RotateTarget(new Vector2(worldPos.x, worldPos.y));

        touchCollider.enabled = true;
    }

    public override void OnFingerUp(LeanFinger finger)
    {
        touchCollider.enabled = true;

        if (MaterialColorSet) baseColor = originalColor;

    }    

    private void MoveTargetToPoint(Vector2 nearestPointOnLine, bool viaRigidbody = true)
    {
        // Move nearest to angle (go via rigidbody because we must trigger ballcontroller to respond to intercollisions with ball and other target.
        if (viaRigidbody)
            target.MovePosition(new Vector3(nearestPointOnLine.x, nearestPointOnLine.y, target.transform.position.z));
        else
            target.transform.position = new Vector3(nearestPointOnLine.x, nearestPointOnLine.y, target.transform.position.z);
    }

    public override void Randomize()
    {
        float randLength = 0.5f;
        float randRot    = 20f;

        Vector2 newPos = new Vector2(
            transform.localPosition.x + (randLength - Random.Range(randLength, randLength * 2)) * (Random.value > 0.5f ? 1 : -1),
            transform.localPosition.y + (randLength - Random.Range(randLength, randLength * 2)) * (Random.value > 0.5f ? 1 : -1)
        );

        float randRotation = (randRot - Random.Range(randRot, randRot * 2)) * (Random.value > 0.5f ? 1 : -1);

        transform.SetLocalX(newPos.x);
        transform.SetLocalY(newPos.y);

        transform.SetLocalRotation( new Vector3(0, 0, randRotation ));

        ClampTargetPosition();
    }

    private void Update()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            target.gameObject.SetActive(isActiveAndEnabled);

            OnValidate();
        }
    }

    private void OnValidate()
    {
        touchVisual.localScale   = new Vector3(2.0f, 2.0f, 1.0f);
        touchCollider.radius     = 2.0f;
    }

    private void RotateTarget(Vector2 point)
    {
        target.transform.rotation = GetTargetRotationFromPoint(point);
    }

    private Quaternion GetTargetRotationFromPoint(Vector2 point)
    {
        Vector2 startOffset = new Vector2(transform.position.x, transform.position.y);

        Vector2 offset = point - startOffset;
        float rotation = Mathf.Atan2(offset.x, offset.y) * Mathf.Rad2Deg;

        rotation -= 90;

        return Quaternion.Euler(0, 0, -rotation + startRotation);
    }

    private Vector2 FindNearestPointOnLine(Vector2 point)
    {
        // Trick is to assure the line is rotated to the global origin.

        Vector2 startOffset = new Vector2(transform.position.x, transform.position.y);
        Vector2 offsetPoint = point - startOffset; 

        Vector2 lineOrigin  = GetMinPoint() - startOffset;
        Vector2 lineEnd     = GetMaxPoint() - startOffset;

        return startOffset + FindNearestPointOnLine(lineOrigin, lineEnd, offsetPoint);
    }

    private Vector2 FindNearestPointOnLine(Vector2 origin, Vector2 end, Vector2 point)
    {
        //Get heading
        Vector2 heading = (end - origin);
        float magnitudeMax = heading.magnitude;
        heading.Normalize();

        //Do projection from the point but clamp it
        Vector2 lhs = point - origin;

        float dotP = Vector2.Dot(lhs, heading);
        dotP = Mathf.Clamp(dotP, 0f, magnitudeMax);
        return origin + heading * dotP;
    }

    private Vector2 GetMinPoint()
    {
        Vector2 startOffset = new Vector2(transform.position.x, transform.position.y);

        Vector2 lineOrigin = new Vector2(-length / 2.0f, 0);

        Quaternion rotationQuaternion = Quaternion.Euler(0, 0, rotation);

        // transform the vector using the quaternion
        return startOffset + (Vector2)(rotationQuaternion * lineOrigin);
    }

    private Vector2 GetMaxPoint()
    {
        Vector2 startOffset = new Vector2(transform.position.x, transform.position.y);

        Vector2 lineEnd = new Vector2(length / 2.0f, 0);

        Quaternion rotationQuaternion = Quaternion.Euler(0, 0, rotation);

        // transform the vector using the quaternion
        return startOffset + (Vector2)(rotationQuaternion * lineEnd);
    }

    private void OnDrawGizmos()
    {
#if UNITY_EDITOR
        Handles.color = Color.yellow;
        Vector3 minPoint = GetMinPoint();
        Vector3 maxPoint = GetMaxPoint();
        Handles.DrawLine(transform.position, minPoint);
        Handles.DrawLine(transform.position, maxPoint);
#endif
    }

    private void UpdateVisual()
    {
        visualLeft.localPosition  = new Vector3(0,  (-length / 2), 0);
        visualRight.localPosition = new Vector3(0,  (length / 2) - 0.1f, 0);
    }

    private void ClampTargetPosition()
    {
        Vector2 nearestPoint = FindNearestPointOnLine(new Vector2(target.transform.position.x, target.transform.position.y));
        target.transform.position = new Vector3(nearestPoint.x, nearestPoint.y, target.transform.position.z);

        target.position = sideState == eSideState.left ? GetMinPoint() : GetMaxPoint();
    }

    private float GetNormalizedPointOffsetFromCenter(Vector3 point)
    {
        return (point - transform.position).normalized.x;
    }
}
