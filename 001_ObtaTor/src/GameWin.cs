using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Victory panel shown after a level is won; holds the level label, stars, cannon unlock view and
/// the next, chest room and no-ads buttons, and exposes their button and animation entry points.
/// </summary>
public class GameWin : UIPanel
{
	/// <summary>
	/// Negative x position used to move the level label to the left, outside the visible area.
	/// </summary>
	private const float LEVEL_TEXT_OFFSCREEN_X_POS = -1500f;

	/// <summary>
	/// Unity's built-in UI layer has index 5.
	/// </summary>
	private const int LAYER_UI = 5;

	[SerializeField]
	private Text levelLabel;

	[SerializeField]
	private Text completedLabel;

	[SerializeField]
	private AdFetchSpinner adFetchSpinner;

	/// <summary>
	/// The two star sprites give an outlined and a plain look for star slots.
	/// </summary>
	[SerializeField]
	private Sprite starWithOutline;

	[SerializeField]
	private Sprite starWithoutOutline;

	[SerializeField]
	private ChallengeProgressBar challengeProgressBar;

	[Header("STARS")]
	[SerializeField]
	private RectTransform starContainer;

	/// <summary>
	/// One entry per star slot shown on the panel.
	/// </summary>
	[SerializeField]
	private RectTransform[] starDisplay;

	[SerializeField]
	private GameObject pFlyingStar;

	[Header("NEXT BUTTON OR SURPRISE")]
	[SerializeField]
	private GameObject bossFightButtonView;

	[SerializeField]
	private GameObject nextButtonView;

	[SerializeField]
	private GameObject cannonOpenView;

	[Header("CANNON unlock")]
	[SerializeField]
	private GameObject cannonView;

	[SerializeField]
	private Image cannonMask;

	[SerializeField]
	private Text cannonProgress;

	[SerializeField]
	private GameObject unlockedVisual;

	[SerializeField]
	private GameObject unlockedText;

	[SerializeField]
	private GameObject unlockParticles;

	[SerializeField]
	private CanvasGroup noThanks;

	[SerializeField]
	private CannonVisual outlineVisual;

	[SerializeField]
	private CannonVisual gradientVisual;

	[SerializeField]
	private Material outlineStencilMaterial;

	[SerializeField]
	private Material outlineOutlineMaterial;

	[SerializeField]
	private Material gradientMaterial;

	[SerializeField]
	private GameObject chestRoomButton;

	[SerializeField]
	private Button noAdsButton;

	/// <summary>
	/// Cannon the unlock view works toward; can be null when nothing is to unlock.
	/// </summary>
	private CannonVisualData toUnlock;

	/// <summary>
	/// Unlock progress already reached before this win; the next two fields add to it as a whole
	/// and per star.
	/// </summary>
	private float lastCanUnlockprogress;

	private float addCanUnlockProgress;

	private float addCanUnlockProgressPerStar;

	/// <summary>
	/// Stored as a float so that part stars can be kept, as SetStarCount also takes a float.
	/// </summary>
	private float stars;

	private bool wasChallengeLevel;

	private static string KEY_CANNON_UNLOCK_NEXT_CANNON = "KEY_CANNON_UNLOCK_NEXT_CANNON";

	private static string KEY_CANNON_UNLOCK_LAST_3_CANNONS = "KEY_CANNON_UNLOCK_LAST_3_CANNONS";

	private bool ShouldShowCannonView()
	{
		return SayKitConfigAccess.GetCannonUnlockEnabled() && this.toUnlock != null && !this.wasChallengeLevel;
	}

	protected override void OnSetup()
	{
		this.noThanks.alpha = 0f;
		this.noThanks.interactable = false;
		this.cannonView.SetActive(false);
		this.unlockedVisual.SetActive(false);
		this.unlockedText.SetActive(false);
		this.unlockParticles.SetActive(false);
		this.chestRoomButton.SetActive(false);
		this.noAdsButton.gameObject.SetActive(false);
		this.levelLabelX = this.levelLabel.rectTransform.anchoredPosition.x;
		this.completedLabelX = this.completedLabel.rectTransform.anchoredPosition.x;
	}

	/// <summary>
	/// Both previews show the cannon on the UI layer: the outline one with the stencil and outline
	/// materials, the gradient one filled with the gradient material.
	/// </summary>
	private void PrepareCannonVisual(CannonVisualData cannonVisual)
	{
		this.outlineVisual.gameObject.SetActive(true);
		this.gradientVisual.gameObject.SetActive(true);
		this.outlineVisual.ApplyVisualData(cannonVisual);
		this.gradientVisual.ApplyVisualData(cannonVisual);
		this.outlineVisual.gameObject.SetLayerRecursively(LAYER_UI);
		this.gradientVisual.gameObject.SetLayerRecursively(LAYER_UI);
		foreach (Renderer r in this.outlineVisual.GetComponentsInChildren<Renderer>(true))
		{
			r.sharedMaterials = new Material[]
			{
				this.outlineStencilMaterial,
				this.outlineOutlineMaterial
			};
		}
		foreach (Renderer r2 in this.gradientVisual.GetComponentsInChildren<Renderer>(true))
		{
			r2.sharedMaterial = this.gradientMaterial;
		}
	}

	public override void Show(bool with_animation = true)
	{
		LevelController lc = StaticHelper.levelController;
		this.showCount++;
		this.progressStarted = false;
		this.wasChallengeLevel = lc.currentLevel.IsChallenge();
		this.stars = lc.GetStarsInCurrentLevel();
		// A normal win has already moved the level index on, so the won level is LevelIndex - 1.
		this.levelLabel.text = this.wasChallengeLevel ? "Boss" : ("Level " + (GameController.LevelIndex - 1));
		// The labels come back from where the last cannon unlock moved them.
		this.levelLabel.rectTransform.DOKill(false);
		this.completedLabel.rectTransform.DOKill(false);
		this.levelLabel.rectTransform.anchoredPosition = new Vector2(this.levelLabelX, this.levelLabel.rectTransform.anchoredPosition.y);
		this.completedLabel.rectTransform.anchoredPosition = new Vector2(this.completedLabelX, this.completedLabel.rectTransform.anchoredPosition.y);
		this.toUnlock = this.GetCannonUnlock();
		this.lastCanUnlockprogress = StaticHelper.gameController.data.cannonUnlockProgress;
		this.addCanUnlockProgress = UnityEngine.Random.Range(SayKitConfigAccess.GetCannonUnlockProgressMin(), SayKitConfigAccess.GetCannonUnlockProgressMax());
		// The config lists the progress each star adds for a given star count: entry n-1 for n
		// stars (the last entry for more).
		float[] forStars = SayKitConfigAccess.GetCannonUnlockProgressForStars();
		int wholeStars = (int)this.stars;
		this.addCanUnlockProgressPerStar = (forStars == null || forStars.Length == 0 || wholeStars == 0) ? 0f : forStars[Mathf.Min(wholeStars, forStars.Length) - 1];
		this.bossFightButtonView.SetActive(false);
		this.nextButtonView.SetActive(false);
		this.cannonOpenView.SetActive(false);
		this.chestRoomButton.SetActive(false);
		this.unlockedVisual.SetActive(false);
		this.unlockedText.SetActive(false);
		this.unlockParticles.SetActive(false);
		this.noThanks.alpha = 0f;
		this.noThanks.interactable = false;
		this.cannonView.SetActive(this.ShouldShowCannonView());
		if (this.ShouldShowCannonView())
		{
			this.PrepareCannonVisual(this.toUnlock);
			this.SetUnlockProgress(this.lastCanUnlockprogress);
		}
		this.SetStarCount(0f, false, 0f);
		base.Show(with_animation);
		if (!with_animation)
		{
			this.SetStarCount(this.stars, false, 0f);
			this.ContinueAfterStars();
		}
		this.TryShowNoAdsButton();
		// A won challenge shows how far the boss set has come.
		this.challengeProgressBar.gameObject.SetActive(this.wasChallengeLevel);
		if (this.wasChallengeLevel)
		{
			this.challengeProgressBar.Init();
			this.challengeProgressBar.Show(with_animation, 0.5f);
		}
	}

	public override void Hide(bool with_animation = true)
	{
		// Stops the star and progress chain of this showing.
		this.showCount++;
		if (this.progressTween != null)
		{
			this.progressTween.Kill(false);
			this.progressTween = null;
		}
		this.noThanks.DOKill(false);
		base.Hide(with_animation);
	}

	/// <summary>
	/// Fades in, then the stars fly in one by one and the cannon progress or the next button
	/// follows.
	/// </summary>
	protected override void ShowAnimation(bool with_animation = true)
	{
		this.canvasGroup.alpha = 0f;
		this.canvasGroup.DOFade(1f, FADE_DURATION).OnComplete(this.OnShowFinished);
		this.PopStarsFrom(0, this.showCount);
	}

	protected override void HideAnimation(bool with_animation = true)
	{
		this.canvasGroup.DOFade(0f, FADE_DURATION).OnComplete(this.OnHideFinished);
	}

	private void PopStarsFrom(int index, int show)
	{
		if (show != this.showCount)
		{
			return;
		}
		if (index >= (int)this.stars || index >= this.starDisplay.Length)
		{
			this.ContinueAfterStars();
			return;
		}
		this.PopStar(delegate
		{
			if (show != this.showCount)
			{
				return;
			}
			this.SetStarCount((float)(index + 1), true, 0f);
			this.PopStarsFrom(index + 1, show);
		});
	}

	private void ContinueAfterStars()
	{
		if (this.ShouldShowCannonView())
		{
			this.PlayCannonUnlockProgressStarred();
			return;
		}
		this.ShowNextButton();
	}

	/// <summary>
	/// Called by the cannon view's Animator; the progress plays once per showing either way.
	/// </summary>
	public void OnCannonAnimationCanPlay()
	{
		this.PlayCannonUnlockProgressStarred();
	}

	private bool ShouldShowChestRoomButton()
	{
		return StaticHelper.keyController.HaveEnoughKeysForChestRoom() && !this.wasChallengeLevel;
	}

	private void ShowChestRoomButton()
	{
		this.chestRoomButton.SetActive(true);
		this.chestRoomButton.transform.localScale = Vector3.zero;
		this.chestRoomButton.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// Slots below the count show the filled star, the rest the outlined one. With animation the
	/// newly filled slots pop.
	/// </summary>
	public void SetStarCount(float scFloat, bool with_animation = false, float delay = 0f)
	{
		int sc = (int)scFloat;
		for (int i = 0; i < this.starDisplay.Length; i++)
		{
			Image image = this.starDisplay[i].GetComponent<Image>();
			bool filled = i < sc;
			bool newlyFilled = filled && image.sprite != this.starWithoutOutline;
			image.sprite = (filled ? this.starWithoutOutline : this.starWithOutline);
			if (with_animation && newlyFilled)
			{
				this.starDisplay[i].DOKill(true);
				this.starDisplay[i].localScale = Vector3.one;
				this.starDisplay[i].DOPunchScale(Vector3.one * 0.3f, 0.3f, 1, 1f).SetDelay(delay);
			}
		}
	}

	/// <summary>
	/// A flying star spawns in the star container and calls OnComplete when it reaches the UI.
	/// </summary>
	public void PopStar(Action OnComplete)
	{
		StarUI star = UnityEngine.Object.Instantiate<GameObject>(this.pFlyingStar, this.starContainer).GetComponent<StarUI>();
		star.gameObject.SetActive(true);
		star.flyTarget = this.starContainer;
		star.OnReachUI = OnComplete;
		star.AnimateSpawnUI();
	}

	private void SetUnlockProgress(float p)
	{
		this.cannonMask.fillAmount = p;
		this.cannonProgress.text = (int)(p * 100f) + "%";
	}

	/// <summary>
	/// Adds the win's random share and the stars' share to the saved progress (saved at most 1),
	/// then animates the bar there.
	/// </summary>
	private void PlayCannonUnlockProgressStarred()
	{
		if (this.progressStarted)
		{
			return;
		}
		this.progressStarted = true;
		float target = this.lastCanUnlockprogress + this.addCanUnlockProgress + this.addCanUnlockProgressPerStar * (float)(int)this.stars;
		StaticHelper.gameController.data.cannonUnlockProgress = Mathf.Min(target, 1f);
		StaticHelper.gameController.SaveData();
		this.PlayCannonUnlockProgress(this.lastCanUnlockprogress, target, 0f, 0.5f);
	}

	/// <summary>
	/// Animates progress from start to end after an optional delay.
	/// </summary>
	private void PlayCannonUnlockProgress(float start, float end, float delay = 0f, float totalTime = 0.5f)
	{
		float shown = start;
		this.SetUnlockProgress(Mathf.Min(start, 1f));
		if (this.progressTween != null)
		{
			this.progressTween.Kill(false);
		}
		this.progressTween = DOTween.To(() => shown, delegate(float x)
		{
			shown = x;
			this.SetUnlockProgress(Mathf.Min(x, 1f));
		}, end, totalTime).SetDelay(delay).OnComplete(delegate
		{
			this.progressTween = null;
			if (end >= 1f)
			{
				this.ShowCannonUnlock();
				return;
			}
			this.ShowNextButton();
		});
	}

	/// <summary>
	/// The full cannon is shown with its own look and the Get it button; No thanks appears
	/// after 2 s.
	/// </summary>
	private void ShowCannonUnlock()
	{
		this.unlockedVisual.SetActive(true);
		this.unlockedText.SetActive(true);
		this.unlockParticles.SetActive(true);
		this.MoveLevelCompleteTextAway();
		this.ChangeGradientVisualToStandardVisual();
		this.cannonOpenView.SetActive(true);
		this.noThanks.DOKill(false);
		this.noThanks.alpha = 0f;
		this.noThanks.interactable = true;
		this.noThanks.DOFade(1f, 0.3f).SetDelay(2f);
	}

	private void MoveLevelCompleteTextAway()
	{
		this.levelLabel.rectTransform.DOAnchorPosX(LEVEL_TEXT_OFFSCREEN_X_POS, 0.5f).SetEase(Ease.InBack);
		this.completedLabel.rectTransform.DOAnchorPosX(LEVEL_TEXT_OFFSCREEN_X_POS, 0.5f).SetEase(Ease.InBack);
	}

	/// <summary>
	/// The gradient preview goes; the outline preview takes the cannon's own materials back.
	/// </summary>
	private void ChangeGradientVisualToStandardVisual()
	{
		this.gradientVisual.gameObject.SetActive(false);
		this.outlineVisual.ApplyVisualData(this.toUnlock);
		this.outlineVisual.gameObject.SetLayerRecursively(LAYER_UI);
	}

	/// <summary>
	/// Shows the boss fight button when a challenge comes next, else the next button, and the
	/// chest room button when there are keys enough.
	/// </summary>
	private void ShowNextButton()
	{
		this.cannonOpenView.SetActive(false);
		this.noThanks.DOKill(false);
		this.noThanks.alpha = 0f;
		this.noThanks.interactable = false;
		bool boss = StaticHelper.levelController.ShouldLoadChallengeLevel();
		this.bossFightButtonView.SetActive(boss);
		this.nextButtonView.SetActive(!boss);
		if (this.ShouldShowChestRoomButton())
		{
			this.ShowChestRoomButton();
		}
	}

	/// <summary>
	/// The declined cannon is offered again at the next full bar.
	/// </summary>
	public void OnNoThanksButton()
	{
		PersistentData.SaveJsonData<string>(this.toUnlock.id, KEY_CANNON_UNLOCK_NEXT_CANNON);
		this.ShowNextButton();
	}

	public void OnGetItButton()
	{
		this.cannonOpenView.SetActive(false);
		this.adFetchSpinner.SetAdId(SayKitApp.AD_VIDEO_UNLOCK_CANNON);
		this.adFetchSpinner.Show(SaykitAds.ShowDoubleGemVideo, this.OnAdOK, this.ShowNextButton);
	}

	/// <summary>
	/// The watched ad unlocks and selects the cannon; the bar starts again from 0.
	/// </summary>
	public void OnAdOK()
	{
		StaticHelper.unlockController.SetUnlocked<CannonVisualData>(this.toUnlock, true);
		StaticHelper.unlockController.SetSelected<CannonVisualData>(this.toUnlock, true);
		StaticHelper.gameController.data.cannonUnlockProgress = 0f;
		StaticHelper.gameController.SaveData();
		List<string> last = this.LoadLastCannons();
		last.Remove(this.toUnlock.id);
		last.Add(this.toUnlock.id);
		while (last.Count > 3)
		{
			last.RemoveAt(0);
		}
		PersistentData.SaveJsonData<List<string>>(last, KEY_CANNON_UNLOCK_LAST_3_CANNONS);
		this.ShowNextButton();
	}

	public void OnNextButton()
	{
		this.Hide(true);
		ManualAdSystem.instance.OnWin();
		StaticHelper.levelController.StartLevel();
	}

	/// <summary>
	/// The declined cannon while it is still locked, else a random locked cannon that is not one of
	/// the last three unlocked; null when none is left.
	/// </summary>
	private CannonVisualData GetCannonUnlock()
	{
		UnlockController uc = StaticHelper.unlockController;
		if (uc.cannons == null || uc.cannons.pages == null)
		{
			return null;
		}
		string nextId;
		if (PersistentData.TryLoadJsonData<string>(KEY_CANNON_UNLOCK_NEXT_CANNON, out nextId) && nextId != null)
		{
			CannonVisualData next = uc.cannons.GetByName(nextId);
			if (next != null && !uc.IsUnlocked<CannonVisualData>(next))
			{
				return next;
			}
		}
		List<string> last = this.LoadLastCannons();
		List<CannonVisualData> locked = new List<CannonVisualData>();
		foreach (UnlockPage page in uc.cannons.pages)
		{
			foreach (CannonVisualData cannon in page.GetAllLockedItems<CannonVisualData>())
			{
				if (!last.Contains(cannon.id) && !locked.Contains(cannon))
				{
					locked.Add(cannon);
				}
			}
		}
		if (locked.Count == 0)
		{
			return null;
		}
		return locked[UnityEngine.Random.Range(0, locked.Count)];
	}

	private List<string> LoadLastCannons()
	{
		List<string> last;
		if (!PersistentData.TryLoadJsonData<List<string>>(KEY_CANNON_UNLOCK_LAST_3_CANNONS, out last) || last == null)
		{
			last = new List<string>();
		}
		return last;
	}

	private void TryShowNoAdsButton()
	{
		this.noAdsButton.gameObject.SetActive(this.ShouldShowNoAdsButton());
	}

	private bool ShouldShowNoAdsButton()
	{
		return !UIDirector.no_ads && GameController.LevelIndex >= SayKitConfigAccess.GetNoAdsButtonMinLevel() && UnityEngine.Random.value < SayKitConfigAccess.GetNoAdsButtonChance();
	}

	public void OnChestRoomButton()
	{
		this.Hide(true);
		UIDirector.instance.chestRoom.Show(true);
		StaticHelper.keyController.ChestRoomOpened();
	}

	public void OnRestartButton()
	{
		this.Hide(true);
		StaticHelper.levelController.RestartCompletedLevel();
	}

	private void RefreshRemoveAdsButton()
	{
		this.noAdsButton.gameObject.SetActive(!UIDirector.no_ads);
	}

	/// <summary>
	/// The purchase stays unpaid unless the store says it went through.
	/// </summary>
	public void OnNoAdsButton()
	{
		StaticHelper.purchaser.BuyProduct(Purchases.NO_ADS, delegate(bool ok)
		{
			if (ok)
			{
				UIDirector.no_ads = true;
			}
			this.RefreshRemoveAdsButton();
		});
	}

	/// <summary>
	/// Counts showings: a star or progress callback of an earlier showing sees a newer count and
	/// stops.
	/// </summary>
	private int showCount;

	private bool progressStarted;

	private Tween progressTween;

	private float levelLabelX;

	private float completedLabelX;
}
