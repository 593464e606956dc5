using UnityEngine;

/// <summary>
/// Passes ball trigger events to the owning bucket and sets the ball's velocity mode while it is
/// inside.
/// </summary>
public class BucketTriggerArea : MonoBehaviour
{
    [SerializeField] private BucketBase bucket;

    /// <summary>
    /// When set, the trigger is switched off once its bucket is done with balls.
    /// </summary>
    public bool killBall;

    /// <summary>
    /// Set when a ball's entry should skip the bucket's hit reaction.
    /// </summary>
    public bool SkipInteractPhysics { get; set; }

    /// <summary>
    /// Switches this trigger's collider off, so no further balls enter or leave the bucket.
    /// </summary>
    public void SkipAnimation()
    {
        Collider area = GetComponent<Collider>();
        if (area != null)
            area.enabled = false;
    }

    private void Awake()
    {
        if (bucket == null)
            bucket = GetComponentInParent<BucketBase>();

        Rigidbody rigidbody = GetComponent<Rigidbody>();
        // Kinematic with continuous detection so fast balls still register against a trigger that
        // does not move.
        rigidbody.isKinematic = true;
        rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
    }

    private void OnTriggerEnter(Collider other)
    {
        Ball ball = other.GetComponent<Ball>();

        // Other colliders passing through are ignored.
        if (ball == null) return;

        ball.VelocityChange = Ball.BallVelocityChange.Bucket;

        bucket.TriggerEnterExternal(ball);
    }

    private void OnTriggerExit(Collider other)
    {
        Ball ball = other.GetComponent<Ball>();

        if (ball == null) return;

        ball.VelocityChange = Ball.BallVelocityChange.None;

        bucket.TriggerExitExternal(ball);
    }
}
