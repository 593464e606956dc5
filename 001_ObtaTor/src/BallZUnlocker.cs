/*
 * Mirror of the Z locker: frees a ball's Z position on collision or trigger entry and turns its
 * gravity off when disableGravity is set.
 */
using UnityEngine;

public class BallZUnlocker : MonoBehaviour
{
    /// <summary>
    /// Left false, gravity is not touched.
    /// </summary>
    public bool disableGravity;

    private void OnCollisionEnter(Collision collision)
    {
        Ball ball = collision.collider.GetComponentInParent<Ball>();
        if (!ball)
            return;

        ball.UnlockZ();

        if (disableGravity)
        {
            ball.rb.useGravity = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Ball ball = other.GetComponentInParent<Ball>();
        if (!ball)
            return;

        ball.UnlockZ();

        if (disableGravity)
        {
            ball.rb.useGravity = false;
        }
    }
}
