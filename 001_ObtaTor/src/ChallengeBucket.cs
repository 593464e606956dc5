/*
 * Bucket for boss challenge levels. In a challenge, setup scales requiredBalls by the current
 * boss's multiplier and listens for the boss set to finish. Each entered ball, unless the trigger
 * says to skip, pulses the scale, restarts the hit particles and flashes a cloned material whose
 * second emissive colour fades over one second. When filled, the bucket switches to the filled
 * look and may close its trigger. The cloned material is made once and reused.
 */
using DG.Tweening;
using UnityEngine;

public class ChallengeBucket : BucketBase
{
    public ParticleSystem ballKillParticles;
    public GameObject deathParticles;
    public ParticleSystem ps;

    private Sequence seq;
    private Sequence matSeq;
    private Material mat;

    public override void Setup()
    {
        base.Setup();

        if(LevelController.Instance.currentLevel.IsChallenge())
        {
            ChallengeController challengeController = FindObjectOfType<ChallengeController>();

            challengeController.OnBossSetCompleted += DisableTriggers;

            ApplyBossData(challengeController.GetBossForChallenge());
        }
    }

    public void ApplyBossData(BossData bossData)
    {
        if (bossData == null)
            return;

        // Rescales the bucket's requiredBalls through CalculateBallsForMultiplier. A null boss
        // leaves it unchanged.
        requiredBalls = CalculateBallsForMultiplier(requiredBalls , bossData.ballMultiplier);

        // Golden buckets then multiply by goldenBallDamageMultiplier cast to int, so a multiplier
        // of 2.5 gives ×2.
        if(isGolden)
            requiredBalls *= (int)goldenBallDamageMultiplier;

        UpdateCount();
    }

    [Button]
    protected override void OnBallEnteredFX(Ball ball)
    {   
        if(!trigger.SkipInteractPhysics)
            PlayHitAnimation();
    }

    private void PlayHitAnimation()
    {
        // Completing the previous pulse first snaps the scale to its end before a new pulse
        // starts.
        seq.Kill(true);

        seq = DOTween.Sequence();

        // The particles are cleared and replayed, so every hit starts the effect from the
        // beginning.
        ps.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        ps.Clear(true);
        ps.Play();

        // Scales the whole object to 1.3× the visual's x scale, then back, each step over 0.3 s.
        seq.Append(transform.DOScale(visual.transform.localScale.x * 1.3f, .3f).SetEase(Ease.OutBack));
        seq.Append(transform.DOScale(visual.transform.localScale.x, .3f));

        PlayHitMaterialFX();
    }

    protected override void BucketFilled()
    {
        ps.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);

        if (ballKillParticles)
            ballKillParticles.gameObject.SetActive(true);

        if (deathParticles)
            deathParticles.gameObject.SetActive(true);

        // A killBall bucket stops taking balls once it is filled.
        if (trigger.killBall)
            trigger.SkipAnimation();

        CreateMaterialInstance(this.transform);

        if (isGolden)
            mat.SetTexture("_texture", map.buckets.goldenTexture2);

        mat.SetColor("_color", map.buckets.filledColor);
        mat.SetColor("_emissive", map.buckets.filledEmissive);
        mat.SetColor("_emissive2", map.buckets.filledEmissive);
    }

    private void OnDestroy()
    {
        // Setup subscribed in boss mode; a destroyed bucket must not answer later set completions.
        ChallengeController challengeController = FindObjectOfType<ChallengeController>();
        if (challengeController != null)
            challengeController.OnBossSetCompleted -= DisableTriggers;
    }

    private void DisableTriggers()
    {
        // Closes the trigger for killBall buckets and hides the challenge progress bar when the
        // boss set ends.
        if (trigger.killBall)
            trigger.SkipAnimation();

        var bar = FindObjectOfType<ChallengeProgressBar>();
        if (bar)
            bar.Hide(true);
    }

    private void CreateMaterialInstance(Transform visualTransform)
    {
        Renderer renderer;

        if (visualTransform.TryGetComponent(out Renderer r))
            renderer = r;
        else
            renderer = visualTransform.GetComponentInChildren<Renderer>();

        // The material is cloned from the shared material only on first use, so colour changes
        // stay on this bucket.
        if (mat == null)
            mat = Instantiate(renderer.sharedMaterial);

        renderer.material = mat;
    }

    private void PlayHitMaterialFX()
    {
        CreateMaterialInstance(this.transform);

        matSeq.Kill();

        mat.SetTexture("_texture", map.buckets.destroyedTexture);
        mat.SetColor("_color", map.buckets.destroyedColor);
        mat.SetColor("_emissive", map.buckets.flashColor);

        matSeq = DOTween.Sequence();

        float emissiveLerp = 0f;

        // Tweens a local value from 0 to 1 over one second. Each step writes _emissive2 part way
        // from the flash colour to the destroyed emissive colour.
        matSeq.Append(DOTween.To(() => emissiveLerp, r => { emissiveLerp = r; mat.SetColor("_emissive2", Color.Lerp(map.buckets.flashColor, map.buckets.destroyedEmissive, emissiveLerp)); }, 1f, 1f));
    }

    /// <summary>
    /// Example with balls 10: a multiplier of 10 gives log10 1, so 10 × 2 × 2 = 40. A multiplier of
    /// 2 gives 0.301, which rounds to 0, so 20. A multiplier of 100 gives 60.
    /// </summary>
    public static int CalculateBallsForMultiplier(int balls, float multiplier)
    {
        if (multiplier == 0)
            return 0;

        float factor = Mathf.Log10(Mathf.Abs(multiplier));

        float bonus;

        // A factor of 0 means the multiplier is ±1, which adds just one ball.
        if(factor == 0)
            bonus = balls + 1;
        else
            bonus = balls * (Mathf.Round(factor) + 1) * 2;

        // A negative bonus, as from a multiplier of 0.01, is lifted to 0.5 before rounding.
        return Mathf.RoundToInt(Mathf.Max(0.5f, bonus));
    }
}
