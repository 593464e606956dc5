/*
 * Removes at once any ball whose collider enters this trigger, with no effects.
 */
using UnityEngine;

public class BallDestroyer : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        Ball ball = other.GetComponentInParent<Ball>();
        if (!ball)
            return;

        DestroyBall(ball);
    }

    private void DestroyBall(Ball ball)
    {
        Destroy(ball.gameObject);
    }
}
