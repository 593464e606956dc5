/*
 * Freezes a ball's Z position when it touches or enters this object, and turns its gravity on when
 * enableGravity is set; collisions and triggers are handled alike.
 */
using UnityEngine;

public class BallZLocker : MonoBehaviour
{
    public bool enableGravity;

    private void OnCollisionEnter(Collision collision)
    {
        Ball ball = collision.collider.GetComponentInParent<Ball>();
        if (!ball)
            return;

        ball.LockZ();

        if (enableGravity)
        {
            ball.rb.useGravity = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Ball ball = other.GetComponentInParent<Ball>();
        if (!ball)
            return;

        ball.LockZ();

        if (enableGravity)
        {
            ball.rb.useGravity = true;
        }
    }
}
