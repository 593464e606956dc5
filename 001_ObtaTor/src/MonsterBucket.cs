/*
 * Bucket whose explosion completes the level. When filled, it takes the filled look on a cloned
 * material and reports to LevelController. On each ball entry it decides whether that ball
 * finishes it, but only once the level progress is essentially full. A ball finishes it in three
 * cases: any ball once the saved combo counter reaches combosPerReward, a golden ball with enough
 * counter for a golden bucket, or any ball whose counter reaches starHealthMax. OnAllBucketsFilled
 * then explodes such a bucket, and Explode completes the level at most once.
 */
using UnityEngine;
using DG.Tweening;

public class MonsterBucket : BucketBase
{
    [SerializeField] private ParticleSystem particleBallKill;
    [SerializeField] private GameObject particlesOnFilled;
    [SerializeField] private GameObject goldenSwitch;
    [SerializeField] private GameObject particlesOnBallEnter;
    [SerializeField] private GameObject particlesOnExplode;
    [SerializeField] private Texture2D goldenTexture;

    private Material mat;
    private bool exploded = false;
    private bool pauseMatSeq = false;
    private Sequence seq, matSeq;

    /// <summary>
    /// Both health values are set from saved data by MonsterBucketLoader.
    /// </summary>
    public int starHealth;
    public int starHealthMax;
    public bool enableStarHealth;
    /// <summary>
    /// Saved combo count at which any ball finishes the bucket.
    /// </summary>
    public int combosPerReward = 3;
    /// <summary>
    /// Set on each ball entry and read later by OnAllBucketsFilled.
    /// </summary>
    private bool bucketFilledWithThisBall;

    public override void Setup()
    {
        base.Setup();

        if (goldenSwitch)
        {
            // The golden object is shown only on a golden bucket.
            goldenSwitch.SetActive(isGolden);
        }
    }

    protected override void BucketFilled()
    {
        CreateMaterialInstance(this.transform);

        mat.SetTexture("_texture", map.buckets.filledTexture);
        mat.SetColor("_color", map.buckets.filledColor);
        mat.SetColor("_emissive", map.buckets.filledEmissive);
        mat.SetColor("_emissive2", map.buckets.filledEmissive);
        particlesOnFilled.SetActive(true);

        LevelController.Instance?.OnBallKilledBucket(this);
    }

    [Button]
    protected override void OnBallEnteredFX(Ball ball)
    {
        particlesOnBallEnter.gameObject.SetActive(true);

        // Reset on every entry, so an earlier ball's result does not carry over.
        bucketFilledWithThisBall = false;

        // Progress must be above 0.999; below that no ball can finish the bucket.
        if (LevelController.Instance.ProgressValue <= 1f - 0.001f)
            return;

        PersistentData.TryLoadJsonData<int>(SessionHandlerKeys.COMBO_REWARD_COUNTER, out int comboCounter);

        var stat = ball.stat;

        if (comboCounter >= combosPerReward)
        {
            bucketFilledWithThisBall = true;
        }
        else if (isGolden)
        {
            // Example: a multiplier of 3 needs a golden ball with a counter of 3 or more; a
            // multiplier of 2.5 truncates to 2.
            bucketFilledWithThisBall = stat.isGolden && stat.counter >= (int)goldenBallDamageMultiplier;
        }
        else
        {
            // With the loader's default of 5, a counter of 5 or more finishes the bucket.
            bucketFilledWithThisBall = stat.counter >= starHealthMax;
        }
        
    }

    public void OnAllBucketsFilled()
    {
        if(bucketFilledWithThisBall)
        {
            PersistentData.TryLoadJsonData<int>(SessionHandlerKeys.COMBO_REWARD_COUNTER, out int comboCounter);

            // On the combo reward path, the trigger is closed, the kill particles are hidden and
            // hit reactions are skipped before the explosion.
            if (comboCounter >= combosPerReward)
            {
                trigger.SkipAnimation();
                particleBallKill.gameObject.SetActive(false);
                trigger.SkipInteractPhysics = true;
            }

            Explode();
        }
    }

    private void PlayHitMaterialFX()
	{
		CreateMaterialInstance(this.transform);

        matSeq.Kill();

        // Stops the write in the emissive tween callback while the colours are set; cleared again
        // before the new tween starts.
        pauseMatSeq = true;

        if (starHealth <= 0)
		{
			mat.SetTexture("_texture", map.buckets.filledTexture);
			mat.SetColor("_color", map.buckets.filledColor);
			mat.SetColor("_emissive", map.buckets.filledEmissive);
			mat.SetColor("_emissive2", map.buckets.filledEmissive);
		}
		else
		{
			if(isGolden)
				mat.SetTexture("_texture", goldenTexture);
			else
                mat.SetTexture("_texture", map.buckets.destroyedTexture);

            mat.SetColor("_color", map.buckets.destroyedColor);
			mat.SetColor("_emissive", map.buckets.flashColor);
		}

		pauseMatSeq = false;
		matSeq = DOTween.Sequence();

		float emissiveLerp = 0f;

		matSeq.Append(DOTween.To(() => emissiveLerp, r => { if (!pauseMatSeq) { emissiveLerp = r; mat.SetColor("_emissive2", Color.Lerp(map.buckets.flashColor, map.buckets.destroyedEmissive, emissiveLerp)); } }, 1f, 1f));
	}

    public void Explode()
    {
        // The level ends only once.
        if (exploded)
            return;

        exploded = true;

        if (particleBallKill)
            particleBallKill.gameObject.SetActive(true);

        if (particlesOnExplode)
            particlesOnExplode.gameObject.SetActive(true);

        Transform parentTransform = null;

        if (visual)
        {
            // Unparenting the visual leaves it where it is in the world, separate from this
            // object.
            visual.parent = null;
            parentTransform = transform;
        }

        LevelController.Instance.LevelCompleted();
    }

    private void CreateMaterialInstance(Transform visual)
    {
        Renderer renderer;

        if (visual.TryGetComponent(out Renderer r))
            renderer = r;
        else
            renderer = visual.GetComponentInChildren<Renderer>();

        // The material is cloned from the shared one only on first use, so changes stay on this
        // bucket.
        if (mat == null)
            mat = Instantiate(renderer.sharedMaterial);

        renderer.material = mat;

        pauseMatSeq = false;
    }
}
