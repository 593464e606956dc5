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

    /// <summary>
    /// Golden buckets need more balls and switch to their golden look.
    /// </summary>
    public bool isGolden;

    /// <summary>
    /// A golden bucket needs this many times the balls, and a golden ball must count this high.
    /// </summary>
    public float goldenBallDamageMultiplier = 2f;

    /// <summary>
    /// Trigger area that passes balls to this bucket; found among the children when unset.
    /// </summary>
    [SerializeField] protected BucketTriggerArea trigger;

    private static VisualPreset defaultMap;

    /// <summary>
    /// Current theme; its bucket looks colour hit and filled buckets.
    /// </summary>
    protected VisualPreset map
    {
        get
        {
            if (StaticHelper.visualController != null && StaticHelper.visualController.currentVisualPreset != null)
                return StaticHelper.visualController.currentVisualPreset;

            if (defaultMap == null)
                defaultMap = ScriptableObject.CreateInstance<VisualPreset>();
            return defaultMap;
        }
    }

    public event Action<string> OnUpdatedCount;
    public event Action<bool, BucketBase> OnBallEntered;

    /// <summary>
    /// As a set, adding the same ball twice does not raise the count.
    /// </summary>
    public HashSet<Ball> balls = new HashSet<Ball>();

    public virtual void Setup() { }

    protected virtual void Start()
    {
        if (trigger == null)
            trigger = GetComponentInChildren<BucketTriggerArea>(true);

        Setup();
        UpdateCount();
    }

    protected void UpdateCount()
    {
        // Shows the balls still missing, never below zero.
        OnUpdatedCount?.Invoke(Mathf.Max(0, requiredBalls - balls.Count).ToString());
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
        OnBallEntered?.Invoke(IsFilled(), this);

        OnBallEnteredFX(ball);

        // True on every entry once full, not only the first, so completion runs again for each
        // extra ball.
        if (balls.Count >= requiredBalls)
        {
            if (IsFilled())
            {
                BucketFilled();
            }
        }

    }

    public void TriggerEnterExternal(Ball ball)
    {
        OnBallEnter(ball);
        ball.EnteredBucket(this);
    }

    public void TriggerExitExternal(Ball ball)
    {
        OnBallExit(ball);
        ball.LeftBucket();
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
