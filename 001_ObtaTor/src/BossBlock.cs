/*
 * Drives one entry of a boss and chest strip. SetBoss fills the name and world labels. SetState
 * picks the background colors and chooses which of the boss, chest and world-chest views are
 * active. Show fades those views in and can pop a cross-out stamp. SetState must run before Show,
 * because Show branches on the stored state and on the cross-out flag that only the COMPLETED case
 * sets. GetChest returns the chest object only while it is active in the hierarchy.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class BossBlock : MonoBehaviour
{
	private	BossData	currentData;
    
	public	State		state;

	[SerializeField] private Text nameLabel;
	[SerializeField] private Text worldLabel;
	[SerializeField] private Image background;
	[SerializeField] private Image iconBackground;
	[SerializeField] private Image icon;
	[SerializeField] private Image crossOut;
    [SerializeField] private GameObject chest;
    [SerializeField] private GameObject chestChestView;
    [SerializeField] private GameObject chestWorldView;

	[Header("Alpha Groups")]
	[SerializeField] private CanvasGroup bossView;
    [SerializeField] private CanvasGroup chestView;
    [SerializeField] private CanvasGroup worldChestView;
    [Header("State Colors")]
	[SerializeField] private Color backgroundAlive;
	[SerializeField] private Color backgroundDead;
    [SerializeField] private Color avatarCircleDead;
    [SerializeField] private Color avatarCircleAlive;

	/// <summary>
	/// Only a SetState call with COMPLETED writes this flag; other states leave the old value,
	/// which Show ignores unless the state is COMPLETED.
	/// </summary>
	private bool animCrossOut = false;

    public void			SetBoss(BossData data)
	{
		currentData = data;

		nameLabel.text = data.name;
		worldLabel.text = data.world;
	}

	public void			SetState(State s, bool animCrossOut = false)
	{
		this.state	= s;
		// Both labels are hidden on every call, and only the CURRENT case turns them back on.
		nameLabel.gameObject.SetActive(false);
		worldLabel.gameObject.SetActive(false);

		switch(this.state)
		{
		case State.CURRENT:
			this.background.color = backgroundAlive;
			this.iconBackground.color = avatarCircleAlive;
			chest.SetActive(false);
			nameLabel.gameObject.SetActive(true);
			worldLabel.gameObject.SetActive(true);
			chestView.gameObject.SetActive(false);
            worldChestView.gameObject.SetActive(false);
            chestChestView.SetActive(false);
            chestWorldView.SetActive(false);
            bossView.gameObject.SetActive(true);
			break;
		case State.COMPLETED:
			this.background.color = backgroundDead;
			this.iconBackground.color = avatarCircleDead;
			chest.SetActive(false);
            chestView.gameObject.SetActive(false);
            worldChestView.gameObject.SetActive(false);
            bossView.gameObject.SetActive(true);
            chestChestView.SetActive(false);
            chestWorldView.SetActive(false);
            this.animCrossOut = animCrossOut;
			break;
		case State.UPCOMMING:
			this.background.color = backgroundDead;
			this.iconBackground.color = avatarCircleDead;
            chestView.gameObject.SetActive(true);
            worldChestView.gameObject.SetActive(false);
            chest.SetActive(true);
            chestChestView.SetActive(true);
            chestWorldView.SetActive(false);
            bossView.gameObject.SetActive(false);
			break;
		case State.CHEST:
            // CHEST keeps whichever chest sub-view was last active. If an earlier UPCOMMING or
            // CHEST call turned the chest sub-view on, the plain chest view stays. After CURRENT
            // or COMPLETED, which switch it off, the world-chest view is shown instead.
            switch(chestChestView.activeSelf)
            {
                case true:
			        this.background.color = backgroundAlive;
                    this.iconBackground.color = avatarCircleAlive;
                    chestView.gameObject.SetActive(true);
                    chest.SetActive(true);
                    chestChestView.SetActive(true);
                    chestWorldView.SetActive(false);
                    worldChestView.gameObject.SetActive(false);
                    bossView.gameObject.SetActive(false);
                    break;
                case false:
                    this.background.color = backgroundAlive;
                    this.iconBackground.color = avatarCircleAlive;
                    worldChestView.gameObject.SetActive(true);
                    chest.SetActive(true);
                    chestChestView.SetActive(false);
                    chestWorldView.SetActive(true);
                    chestView.gameObject.SetActive(false);
                    bossView.gameObject.SetActive(false);
                    break;
            }
            break;
		}
	}

	public void Show(float delay = 0.5f, float crossOutDelay = 0.6f)
	{
		// Every Show starts from transparent groups and a zero-scale stamp, so the fade replays in
		// full each time it is called.
		this.bossView.alpha = this.chestView.alpha =  this.worldChestView.alpha = 0f;
        crossOut.rectTransform.localScale = new Vector3(0f, 0f, 1f);

        switch (this.state)
        {
            case State.CURRENT:
                // CURRENT fades in only the boss view; the two chest groups stay at 0. Both labels
                // slide down from y -250 to their rows while they fade in.
                this.bossView.DOFade(1f, 1.3f).SetDelay(delay);
                this.chestView.DOFade(0f, 1.3f).SetDelay(delay);
                this.worldChestView.DOFade(0f, 1.3f).SetDelay(delay);
                this.nameLabel.rectTransform.anchoredPosition = new Vector2(3f, -250);
                this.nameLabel.DOFade(1f, 1.3f).SetDelay(delay);
                this.nameLabel.rectTransform.DOAnchorPosY(-574.16f, 1.3f, true).SetDelay(delay);
                this.worldLabel.rectTransform.anchoredPosition = new Vector2(3f, -250);
                this.worldLabel.DOFade(1f, 1.3f).SetDelay(delay);
                this.worldLabel.rectTransform.DOAnchorPosY(-669.16f, 1.3f, true).SetDelay(delay);
                break;
            default:
                // Every other state fades all three groups to 1. Groups that SetState switched off
                // stay invisible whatever their alpha is.
                this.bossView.DOFade(1f, 1.3f).SetDelay(delay);
                this.chestView.DOFade(1f, 1.3f).SetDelay(delay);
                this.worldChestView.DOFade(1f, 1.3f).SetDelay(delay);
                break;
        }

		// The stamp pops only for a COMPLETED block whose SetState asked for animation. With the
		// defaults it starts 0.6 s after Show, 0.1 s after the views begin to fade in.
		if (state != State.COMPLETED || animCrossOut == false) return;
        
		crossOut.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetEase(Ease.OutBack).SetDelay(crossOutDelay);
	}

    public GameObject GetChest()
    {
        // Returns null whenever the chest or one of its parents is inactive, for example after
        // CURRENT or COMPLETED.
        if (this.chest.activeInHierarchy)
            return chest;
        else
            return null;
    }

	/// <summary>
	/// COMPLETED has value 0, the default of an enum field, so a block whose state was never set
	/// reads as COMPLETED.
	/// </summary>
	public enum State
	{
		COMPLETED,
		CURRENT,
		UPCOMMING,
        CHEST
	};
}
