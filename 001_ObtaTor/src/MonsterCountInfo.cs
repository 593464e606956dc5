/*
 * Shows a monster bucket's count and fill bar in either a basic or a golden skin, and pops a
 * checkmark once the bucket is filled. Awake finds the parent MonsterBucket, hands it to the base
 * bucket field, builds the UI through Create and subscribes to the count event; OnDestroy undoes
 * both. Each count update refreshes the text and the fill of whichever skin is active.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MonsterCountInfo : CountInfo
{
    private CanvasGroup goldenCg;
    private RectTransform golden;
    private RectTransform basic;

    private Image fill;
    private Image fillGold;

    private bool isGolden;

    private MonsterBucket monsterBucket;


    private void Awake()
    {
        // isGolden is read before Create, because Create picks the skin from it.
        bucket = monsterBucket = GetComponentInParent<MonsterBucket>();
        isGolden = monsterBucket != null && monsterBucket.isGolden;

        Create();

        if (monsterBucket != null)
            monsterBucket.OnUpdatedCount += OnBucketCountUpdated;
    }

	protected override void Create()
	{
		base.Create();

		basic    = rect.FindDeepChild("Basic") as RectTransform;
		golden   = rect.FindDeepChild("Golden") as RectTransform;
		// Missing Basic or Golden children leave their fields null, and later steps skip them.
		goldenCg = golden != null ? golden.GetComponent<CanvasGroup>() : null;
		fill     = basic != null ? basic.FindDeepChild("Fill").GetComponent<Image>() : null;
		fillGold = golden != null ? golden.FindDeepChild("Fill").GetComponent<Image>() : null;

		if (isGolden)
			SetGoldenActivated();
		else if (golden != null)
			golden.gameObject.SetActive(false);

		UpdateProgress();
	}


	protected override void OnBucketCountUpdated( string str )
	{
		UpdateText(str);
		UpdateProgress();

		if (monsterBucket != null && monsterBucket.IsFilled())
			ChangeToDone();
	}


    private void OnDestroy()
    {
        if (monsterBucket != null)
            monsterBucket.OnUpdatedCount -= OnBucketCountUpdated;

        // The UI that Create built goes away with this component.
        if (rect != null)
            Destroy(rect.gameObject);
    }

    [Button]
	protected override void ChangeToDone()
	{
		// Every later update of a filled bucket calls this again, so the checkmark pops only once.
		if (isDone)
			return;

		isDone = true;
		UpdateDone();
	}

    /// <summary>
    /// Can swap skins after setup; the golden fill is then redrawn from the bucket's progress.
    /// </summary>
    public void SetGoldenActivated()
    {
        isGolden = true;

        if (golden != null)
            golden.gameObject.SetActive(true);
        if (goldenCg != null)
            goldenCg.alpha = 1f;
        if (basic != null)
            basic.gameObject.SetActive(false);

        UpdateProgress();
    }

    private void UpdateDone()
    {
        Transform checkmark = rect.FindDeepChild("Checkmark");

        if (checkmark != null)
        {
            // Grows from zero to full size over one second with a slight overshoot.
            checkmark.localScale = Vector3.zero;
            checkmark.gameObject.SetActive(true);
            checkmark.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
        }
    }

	protected void UpdateProgress()
	{
		// Only the shown skin's bar is updated; the hidden one keeps its old fill.
		Image active = isGolden ? fillGold : fill;

		if (active != null && monsterBucket != null)
			active.fillAmount = monsterBucket.GetNormalizedProgress();
	}
}
