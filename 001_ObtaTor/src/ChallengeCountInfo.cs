/*
 * Badge on a challenge bucket that shows the boss multiplier, coloured from the start of the boss
 * gradient, with a fill that follows the level's ProgressValue. Each count update from its bucket
 * re-tweens the fill toward the current progress. Create plays a grow, tilt and punch animation
 * and then sets rotating.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeCountInfo : CountInfo
{
    [SerializeField] Image fill;
    [SerializeField] Text countText;
    [SerializeField] Image image;
    [SerializeField] ParticleSystem completeParticles;
    [SerializeField] float inactiveScale = 1f;
    private bool rotating;

    void Awake()
    {
        // Follows its bucket's count, if it sits on one.
        bucket = GetComponentInParent<BucketBase>();
        if (bucket != null)
            bucket.OnUpdatedCount += OnBucketCountUpdated;

        if (LevelController.Instance.currentLevel.IsChallenge())
        {
            BossData bossData = FindObjectOfType<ChallengeController>().GetBossForChallenge();

            // If no boss resolves, the text and colours are left as they are.
            if (bossData == null) return;

            countText.text = bossData.ballMultiplier + "x";

            image.color = bossData.BossColors.Evaluate(0f);
            fill.color = bossData.BossColors.Evaluate(0f);
            fill.fillAmount = LevelController.Instance.ProgressValue;
        }
    }

    protected override void OnBucketCountUpdated(string str)
    {
        base.OnBucketCountUpdated(str);

        UpdateProgress();
    }

    protected override void Create()
    {
        completeParticles.Play();

        var seq = DOTween.Sequence();

        // The parent grows to 1.25× inactiveScale and tilts 15° over 0.5 s, then settles back with
        // a punch.
        seq.Append(image.transform.parent.DOScale(inactiveScale * 1.25f, .5f).SetEase(Ease.InSine));
        seq.Join(image.transform.parent.DORotate(new Vector3(0f, 0f, 15f), .5f).SetEase(Ease.InSine));

        seq.Append(image.transform.parent.DOScale(inactiveScale, .3f));
        seq.Join(image.transform.parent.DORotate(Vector3.zero, .15f).SetEase(Ease.OutSine));
        seq.Join(image.transform.parent.DOPunchScale(new Vector3(.33f, .33f), .3f));

        seq.OnComplete(() =>
        {
            rotating = true;
        });
    }

    private void OnDestroy()
    {
        if (bucket != null)
            bucket.OnUpdatedCount -= OnBucketCountUpdated;

        // Eases the parent's tilt back to zero as the badge goes away.
        if(image.transform.parent != null)
            image.transform.parent.DORotate(Vector3.zero, .15f).SetEase(Ease.OutSine);
    }

    /// <summary>
    /// This empty override keeps the base class's done change from running for this badge.
    /// </summary>
    protected override void ChangeToDone()
    {
    }

    protected void UpdateProgress()
    {
        // With inactiveScale 1 the duration is 1.25 / (15/360) = 30 s, so the fill eases slowly
        // toward the progress value.
        fill.DOFillAmount(LevelController.Instance.ProgressValue, inactiveScale * 1.25f / (15f / 360f)).SetEase(Ease.OutSine);
    }
}
