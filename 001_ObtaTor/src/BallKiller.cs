/*
 * Removes any ball entering this trigger, first playing the hit sound when one is set and emitting
 * 20 particles.
 */
using UnityEngine;

public class BallKiller : MonoBehaviour
{
    public ParticleSystem particles;
    public SoundEffect hitSfx;

    private void OnTriggerEnter(Collider other)
    {
        Ball ball = other.GetComponentInParent<Ball>();
        if (!ball)
            return;

        DestroyBall(ball);
    }

    private void DestroyBall(Ball ball)
    {
        hitSfx?.Play();
        particles.Emit(20);
        Destroy(ball.gameObject);
    }
}
