/*
 * Builds one CustomizePage per ball unlock page, keeps the page dots and the info block in step
 * with the paged scroll, and shows the selected ball in a preview. An unlock request from the info
 * block takes the current page's price in coins, asks the unlock controller for the next ball on
 * that page, charges for it, marks it unlocked and plays the cell animation while input is
 * blocked. The unlock controller's data-changed event redraws the pages, the info block and the
 * preview, but only while the panel is active. Preview shooting is switched on only when the show
 * animation finishes and switched off on hide.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Customize : UIPanel
{
	[Header("Objects")]
	[SerializeField]
	private CustomizePage pCustomizePage;
	[SerializeField]
	private FloatingErrorText pFloatingErrorText;
	[Header("Variables")]
	[SerializeField]
	private UIPagedScroll scroll;
	[SerializeField]
	private Transform pageParent;
	[SerializeField]
	private CustomizeBlobController customizeBlobController;
	[SerializeField]
	private CustomizePreview previewVisual;
	[SerializeField]
	private CustomizeInfo info;
	[SerializeField]
	private GameObject inputBlock;
	[Space(10f)]
	[SerializeField]
	private GameObject container;
	[SerializeField]
	private CanvasGroup bubbles;
	[Space(10f)]
	[SerializeField]
	private float containerHiddenY;
	[SerializeField]
	private float containerShownY;

	/// <summary>
	/// The first Show starts the preview with no delay, and every later Show waits 0.35 s.
	/// </summary>
	private bool delayNextPreview = default(bool);

	private List<CustomizePage> pages;

	protected override void OnSetup()
	{
		// One page per ball page of the unlock list, with one dot each.
		pages = new List<CustomizePage>();
		foreach (UnlockPage page in StaticHelper.unlockController.balls.pages)
		{
			CustomizePage customizePage = UnityEngine.Object.Instantiate(pCustomizePage, pageParent);
			customizePage.name = page.id;
			customizePage.SetData(page);
			pages.Add(customizePage);
		}
		customizeBlobController.SetPageCount(pages.Count);
		// The dots start on whatever page the scroll already has, not necessarily page 0.
		customizeBlobController.SetPage(scroll.CurrentPage);
		inputBlock.SetActive(false);
		scroll.onScrollFinished.AddListener(OnScrollFinished);
		info.OnClickUnlockGems += Info_OnClickUnlockGems;
		StaticHelper.unlockController.OnDataChanged += UnlockController_OnDataChanged;
	}

	public override void Show(bool with_animation = true)
	{
		base.Show(with_animation);
		previewVisual.Init();
		previewVisual.ApplyVisualData(StaticHelper.unlockController.GetSelected<BallVisualData>());
		previewVisual.Show(with_animation, 0.5f, delayNextPreview ? 0.35f : 0f);
		delayNextPreview = true;
		UpdateData();
		customizeBlobController.SetPage(scroll.CurrentPage);
		ShowInfoForCurrentPage();
	}

	public override void OnShowFinished()
	{
		previewVisual.SetShootingEnabled(true);
		base.OnShowFinished();
	}

	public override void Hide(bool with_animation = true)
	{
		previewVisual.SetShootingEnabled(false);
		base.Hide(with_animation);
	}

	private void UpdateData()
	{
		pages.ForEach(delegate (CustomizePage p)
		{
			// Reapplies each page's own data so its cells pick up new lock and selection states.
			p.SetData(p.data);
		});
	}

	private void UpdateInfoForCurrentPage()
	{
		// The scroll's page index is used directly as an index into pages, so the scroll pages
		// must keep the order in which they were instantiated.
		UnlockPage page = pages[scroll.CurrentPage].data;
		info.UpdateInfoBlockState(page.type, page);
	}

	private void ShowInfoForCurrentPage()
	{
		UnlockPage page = pages[scroll.CurrentPage].data;
		info.ShowInfoBlock(page.type, page, page.GetLockedItemCount());
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
		// The container rises from its hidden height while the panel and the dots fade in.
		container.transform.localPosition = new Vector3(container.transform.localPosition.x, containerHiddenY, container.transform.localPosition.z);
		container.transform.DOLocalMoveY(containerShownY, FADE_DURATION).SetEase(Ease.OutCubic);
		bubbles.alpha = 0f;
		bubbles.DOFade(1f, FADE_DURATION);
		canvasGroup.alpha = 0f;
		// Fading the panel drives OnShowFinished, which turns preview shooting on.
		canvasGroup.DOFade(1f, FADE_DURATION).OnComplete(OnShowFinished);
	}

	protected override void HideAnimation(bool with_animation = true)
	{
		// Hiding tweens from the current positions and alphas; ShowAnimation resets them to the
		// hidden values before tweening in.
		container.transform.DOLocalMoveY(containerHiddenY, FADE_DURATION).SetEase(Ease.InCubic);
		bubbles.DOFade(0f, FADE_DURATION);
		canvasGroup.DOFade(0f, FADE_DURATION).OnComplete(OnHideFinished);
	}

	private void ButtonError(Customize.ButtonErrorType be)
	{
		FloatingErrorText floatingErrorText = UnityEngine.Object.Instantiate(pFloatingErrorText, base.transform);
		floatingErrorText.gameObject.SetActive(true);
		// Only NOT_ENOUGH_GEMS sets a message, but the locked sound plays for any error type.
		if (be == ButtonErrorType.NOT_ENOUGH_GEMS)
		{
			floatingErrorText.SetText("Not enough coins");
		}
		StaticHelper.audio.customizeLocked.Play();
	}

	private void UnlockController_OnDataChanged()
	{
		// A hidden panel is refreshed by its next Show.
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		UpdateData();
		UpdateInfoForCurrentPage();
		ShowInfoForCurrentPage();
		previewVisual.ApplyVisualData(StaticHelper.unlockController.GetSelected<BallVisualData>());
	}

	public void OnScrollFinished()
	{
		customizeBlobController.SetPage(scroll.CurrentPage);
		ShowInfoForCurrentPage();
	}

	public void OnCloseButton()
	{
		Hide();
	}

	private void Info_OnClickUnlockGems()
	{
		CustomizePage customizePage = pages[scroll.CurrentPage];
		UnlockPage page = customizePage.data;
		// The price depends on how many balls of the page are already unlocked.
		int price = page.GetValueForUnlockedCount();
		if (StaticHelper.gameController.data.coins < price)
		{
			ButtonError(ButtonErrorType.NOT_ENOUGH_GEMS);
			return;
		}
		// A page with 9 visuals and 3 still locked gives 6, which picks the next ball to unlock.
		int unlockedCount = page.visuals.Length - page.GetLockedItemCount();
		BallVisualData item = StaticHelper.unlockController.balls.GetUnlockForPage(page, unlockedCount);
		if (item == null)
		{
			// No ball left on the page means nothing is charged.
			return;
		}
		// Coins are taken only after the balance check and after a ball was found.
		StaticHelper.gameController.RemoveCoins(price);
		StaticHelper.unlockController.SetUnlocked(item, false);
		StaticHelper.audio.customizeUnlock.Play();
		// Input stays blocked until the cell's unlock animation is done.
		inputBlock.SetActive(true);
		// The cell key is the ball's index in the page's visuals, for example "ball-4"; Emit waits
		// in the callback until the animation has ended.
		customizePage.PlayUnlockAnimation("ball-" + Array.IndexOf(page.visuals, item), delegate
		{
			inputBlock.SetActive(false);
			StaticHelper.unlockController.Emit();
		}, null);
	}

	private enum ButtonErrorType
	{
		NOT_ENOUGH_GEMS,
	}
}
