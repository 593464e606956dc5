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
	}

	public override void Show(bool with_animation = true)
	{
	}

	public override void Hide(bool with_animation = true)
	{
	}

	public void OnRestartButton()
	{
	}

	[Button]
	public void ShowDoneButton()
	{
	}

	[Button]
	public void HideDoneButton()
	{
	}

	public void OnDoneButton()
	{
	}

	/// <summary>
	/// Static, so it can be checked without a Gameplay instance.
	/// </summary>
	public static bool ShouldShowRestartButton()
	{
		return default(bool);
	}
}
