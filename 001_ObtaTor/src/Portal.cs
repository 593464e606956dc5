using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using AudioTool;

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

    }

    void OnBallEnter( Ball ball )
    {

    }

    public void TeleportOut(Ball ball, Portal inPortal, Vector3 offset)
    {

    }

    private void OnTriggerExit(Collider other)
	{

	}
}
