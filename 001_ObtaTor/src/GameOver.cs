using UnityEngine;
using UnityEngine.UI;

public class GameOver : UIPanel
{
	[SerializeField]
	private GameObject[] objectsToAnimateAlways;
	[Space(10f)]
	[SerializeField]
	private GameObject rematchState;
	[SerializeField]
	private GameObject restartState;

	/// <summary>
	/// The animated objects are grouped per state: restart, rematch and standard challenge.
	/// objectsToAnimateAlways is animated in every state.
	/// </summary>
	[Header("Animation Objects")]
	[SerializeField]
	private GameObject[] objectsToAnimationRestart;
	[Header("Rematch Animation Objects")]
	[SerializeField]
	private GameObject[] objectsToAnimationRematch;
	[Header("Standard Challenge Animation Objects")]
	[SerializeField]
	private GameObject[] objectsToAnimationStandardChallenge;
	[SerializeField]
	private GameObject skipButton;
	[SerializeField]
	private GameObject restartButton;
	[SerializeField]
	private AdFetchSpinner adFetchSpinner;
	[SerializeField]
	private GameObject regularBackground;
	[SerializeField]
	private GameObject challengeState;
	[SerializeField]
	private Image bossImage;

	protected override void OnSetup()
	{
	}

	public override void Show(bool with_animation = true)
	{
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
	}

	protected override void HideAnimation(bool with_animation = true)
	{
	}

	/// <summary>
	/// Picks between the rematch and restart layouts. addedDelay defaults to 0, so callers that
	/// leave it out get no extra delay.
	/// </summary>
	private void OpenState(bool inRematch, bool with_animation, float addedDelay = 0f)
	{
	}

	private bool ShouldShowRematchState()
	{
		return default(bool);
	}

	public void OnRestartButton()
	{
	}

	public void OnSkipButton()
	{
	}

	public void OnSkipOK()
	{
	}

	public void OnSkipBad()
	{
	}

	public void OnRematchOK()
	{
	}

	public void OnRematchBad()
	{
	}

	private bool ShouldShowSkipButton()
	{
		return default(bool);
	}

	public void OnRematchButton()
	{
	}

	public void OnGiveUpChallengeButton()
	{
	}
}
