using UnityEngine;

/// <summary>
/// Passes ball trigger events to the owning bucket and sets the ball's velocity mode while it is
/// inside.
/// </summary>
public class BucketTriggerArea : MonoBehaviour
{
    [SerializeField] private BucketBase bucket;

    private void Awake()
    {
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
