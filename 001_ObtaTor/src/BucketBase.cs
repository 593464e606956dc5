using System;
using System.Collections.Generic;
using UnityEngine;

public class BucketBase : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all buckets and holds the latest entry time of any bucket.
    /// </summary>
    public static float lastBallEnterTime = 0f;

    public int index;
    public int requiredBalls;
    public Transform visual;

    public event Action<string> OnUpdatedCount;
    public event Action<bool, BucketBase> OnBallEntered;

    /// <summary>
    /// As a set, adding the same ball twice does not raise the count.
    /// </summary>
    public HashSet<Ball> balls = new HashSet<Ball>();

    public virtual void Setup() { }

    protected virtual void Start() { }

    protected void UpdateCount()
    {
    }

    public float GetNormalizedProgress()
    {
        // requiredBalls must be positive, since 0 divides by zero; 3 of 4 balls gives 0.75.
        return (float)balls.Count / (float)requiredBalls;
    }

    public bool IsFilled()
    {
        return balls.Count >= requiredBalls;
    }

    // ------------------------------------------ ON BALL ENTER & EXIT ------------------------------------------
    public void OnBallEnter(Ball ball)
    {
        // Balls already flagged as inside a bucket are ignored.
        if (ball.insideBucket)
            return;


        lastBallEnterTime = Time.time;
        balls.Add(ball);

        UpdateCount();

        OnBallEnteredFX(ball);

        // True on every entry once full, not only the first, so completion runs again for each
        // extra ball.
        if (balls.Count >= requiredBalls)
        {
            if (IsFilled())
            {
                GlobalEvent.BucketCompleted?.Invoke(index);
                BucketFilled();
            }
        }

    }

    public void OnBallExit(Ball ball)
    {
        // Only balls flagged as inside a bucket are removed.
        if (!ball.insideBucket)
            return;

        balls.Remove(ball);
        UpdateCount();
    }

    [Button]
    protected virtual void BucketFilled()
    {

    }

    [Button]
    protected virtual void OnBallEnteredFX(Ball ball)
    {

    }

    public virtual void LoadMoster()
    {

    }
}
