using DG.Tweening;
using UnityEngine;

public class Gameplay : UIPanel
{
	/// <summary>
	/// Public fields, so other scripts can reach these objects directly.
	/// </summary>
	public RectTransform doneButtonImage;
	public GameObject restartButton;

	protected override void OnSetup()
	{
		this.HideDoneButton();
	}

	/// <summary>
	/// The HUD appears and goes at once, whatever with_animation says.
	/// </summary>
	public override void Show(bool with_animation = true)
	{
		base.Show(false);
		this.restartButton.SetActive(Gameplay.ShouldShowRestartButton());
		this.HideDoneButton();
	}

	public override void Hide(bool with_animation = true)
	{
		base.Hide(false);
	}

	public void OnRestartButton()
	{
		StaticHelper.gameController.Restart();
	}

	[Button]
	public void ShowDoneButton()
	{
		this.doneButtonImage.DOKill(false);
		this.doneButtonImage.gameObject.SetActive(true);
		this.doneButtonImage.localScale = Vector3.zero;
		this.doneButtonImage.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
	}

	[Button]
	public void HideDoneButton()
	{
		this.doneButtonImage.DOKill(false);
		this.doneButtonImage.localScale = Vector3.zero;
		this.doneButtonImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Ends the level with the balls still in the cannons.
	/// </summary>
	public void OnDoneButton()
	{
		this.HideDoneButton();
		StaticHelper.levelController.currentLevel.FinishLevelPrematurely();
	}

	/// <summary>
	/// Static, so it can be checked without a Gameplay instance.
	/// </summary>
	public static bool ShouldShowRestartButton()
	{
		// A lost challenge is retried from the GameOver screen instead.
		Level level = StaticHelper.levelController.currentLevel;
		return level != null && !level.IsChallenge();
	}
}
