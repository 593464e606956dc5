/*
 * Holds one ball look and applies it to each BallVisualUI under this object. DoForEveryBall finds
 * them with GetComponentsInChildren, which by default skips inactive ones.
 */
using System;
using UnityEngine;

public class MultiBallVisual : MonoBehaviour
{
    public BallVisualData currentVisual;
    
    public void SetVisual(BallVisualData data)
    {
        currentVisual = data;
        DoForEveryBall((visual) =>
        {
            visual.ApplyVisualData(currentVisual);
        });
    }

    public void DoForEveryBall(Action<BallVisualUI> action)
    {
        foreach (Behaviour b in GetComponentsInChildren<Behaviour>())
        {
            if (b is BallVisualUI visual)
            {
                action(visual);               
            }
        }
    }
}
