/*
 * Pushes balls along this object's right axis for every physics step they stay inside.
 */
using UnityEngine;

public class Boost : MonoBehaviour
{
    public float amount = 0f;

    private void OnTriggerStay(Collider other)
    {
        Ball ball = other.GetComponentInParent<Ball>();
        if (!ball)
            return;

        // With amount 10, mass 2 and a step of 0.02, the velocity grows by 0.4 each step.
        ball.rb.AddForce(transform.right * amount * ball.rb.mass * Time.deltaTime, ForceMode.VelocityChange);
    }
}
