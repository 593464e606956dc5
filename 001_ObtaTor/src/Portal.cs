using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

[SelectionBase]
public class Portal : MonoBehaviour
{
    // Hides bug when ball is teleported back very quickly.
    // Must use negative portals if we want faster.
    private const float MIN_PORTAL_TIME = 0.2f;

    /// <summary>
    /// Destination portal; a ball entering here leaves at outPortal.
    /// </summary>
    public Portal outPortal;

    /// <summary>
    /// Holds the time each ball left so it is not sent straight back within MIN_PORTAL_TIME.
    /// </summary>
    private Dictionary<Ball, float> leavingBalls;



    private void OnTriggerEnter( Collider other )
	{
        Ball ball = other.GetComponentInParent<Ball>();
        if (ball)
            OnBallEnter(ball);
    }

    void OnBallEnter( Ball ball )
    {
        if (outPortal == null)
            return;

        // A ball that has just come out of this portal is not sent straight back.
        if (leavingBalls != null && leavingBalls.TryGetValue(ball, out float leftTime) && Time.time - leftTime < MIN_PORTAL_TIME)
            return;

        outPortal.TeleportOut(ball, this, ball.transform.position - transform.position);
    }

    public void TeleportOut(Ball ball, Portal inPortal, Vector3 offset)
    {
        if (leavingBalls == null)
            leavingBalls = new Dictionary<Ball, float>();

        leavingBalls[ball] = Time.time;

        // Same offset from this portal as from the entry one; the velocity is kept.
        ball.transform.position = transform.position + offset;
        if (ball.rb != null)
            ball.rb.position = ball.transform.position;
    }

    private void OnTriggerExit(Collider other)
	{
        if (leavingBalls == null)
            return;

        Ball ball = other.GetComponentInParent<Ball>();
        if (ball && leavingBalls.TryGetValue(ball, out float leftTime) && Time.time - leftTime >= MIN_PORTAL_TIME)
            leavingBalls.Remove(ball);
	}
}
