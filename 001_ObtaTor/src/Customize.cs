using System.Collections.Generic;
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
	/// Starts false, so the first preview after setup is not delayed.
	/// </summary>
	private bool delayNextPreview = default(bool);

	private List<CustomizePage> pages;

	protected override void OnSetup()
	{
	}

	public override void Show(bool with_animation = true)
	{
	}

	public override void OnShowFinished()
	{
	}

	public override void Hide(bool with_animation = true)
	{
	}

	private void UpdateData()
	{
	}

	private void UpdateInfoForCurrentPage()
	{
	}

	private void ShowInfoForCurrentPage()
	{
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
	}

	protected override void HideAnimation(bool with_animation = true)
	{
	}

	private void ButtonError(Customize.ButtonErrorType be)
	{
	}

	private void UnlockController_OnDataChanged()
	{
	}

	public void OnScrollFinished()
	{
	}

	public void OnCloseButton()
	{
	}

	private void Info_OnClickUnlockGems()
	{
	}

	/// <summary>
	/// NOT_ENOUGH_GEMS is the only value, so it is the only error ButtonError can receive.
	/// </summary>
	private enum ButtonErrorType
	{
		NOT_ENOUGH_GEMS,
	}
}
