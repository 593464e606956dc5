/*
 * Liquid-filled bucket that raises its liquid mesh as balls arrive, splashes on each entry and
 * plays a fill effect when full.
 */
using UnityEngine;
using DG.Tweening;

public class Bucket : BucketBase
{
    public float liquidLevel;
    public MeshRenderer liquidRenderer;
    public ParticleSystem waterPs;
    public GameObject filledContainer;

    public override void Setup()
    {
        base.Setup();

        transform.DOPunchScale(Vector3.one * 0.15f, 0.15f, 3).SetEase(Ease.OutCirc);
    }

    [Button]
    protected override void BucketFilled()
    {
        waterPs.Stop();

        LeanTween.scale(filledContainer, Vector3.one * 1.15f, 0.15f).setEase(LeanTweenType.easeSpring);
    }

    protected virtual void Update()
    {
        UpdateLiquid();
    }

    private void UpdateLiquid()
    {
        if (!liquidRenderer)
            return;

        // An empty bucket leaves the liquid where it is.
        if (balls.Count == 0)
            return;

        float normalized = Mathf.Clamp01(GetNormalizedProgress());
        // Progress maps onto heights 10 to 115: 3 of 6 balls gives 62.5, which is reached from 10
        // in 3.5 s at 15 units per second.
        float newLevel = Mathf.Lerp(10f, 115f, normalized);
        liquidLevel = Mathf.MoveTowards(liquidLevel, newLevel, 15f * Time.deltaTime);

        liquidRenderer.transform.localPosition = GetLiquidOffset();
    }

    [Button]
    protected override void OnBallEnteredFX(Ball ball)
    {
        if (waterPs && !waterPs.isPlaying)
            waterPs.Emit(10);
    }

    public Vector3 GetLiquidOffset()
    {
        return new Vector3(0f, liquidLevel, 0f);
    }

    /// <summary>
    /// Reads the rendered offset, which is what Ball compares its height to.
    /// </summary>
    public float GetCurrentLiquidLevelVerticalOffset()
    {
        return liquidRenderer.transform.localPosition.y;
    }
}
