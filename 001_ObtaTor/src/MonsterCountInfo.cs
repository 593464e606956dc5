using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counter that switches between a basic look and a golden look, with a fill image for each.
/// </summary>
public class MonsterCountInfo : CountInfo
{
    private CanvasGroup goldenCg;
    private RectTransform golden;
    private RectTransform basic;

    private Image fill;
    private Image fillGold;

    /// <summary>
    /// Picks whether fillGold or fill shows the progress.
    /// </summary>
    private bool isGolden;

    private MonsterBucket monsterBucket;


    private void Awake()
    {

    }

	protected override void Create()
	{

	}


	protected override void OnBucketCountUpdated( string str )
	{

	}


    private void OnDestroy()
    {
    }

    [Button]
	protected override void ChangeToDone()
	{

	}

    public void SetGoldenActivated()
    {
    }

    private void UpdateDone()
    {

    }

	protected void UpdateProgress()
	{

	}
}
