/*
 * Runs the lose screen: it reports the loss to the ad system, switches between the regular and the
 * challenge background (with the boss sprite), and opens either the rematch state or the restart
 * state. The rematch state is chosen only for challenge levels with rematch enabled in remote
 * config. The skip button appears once the level's tries reach a config threshold, which differs
 * for challenges. Skip and rematch both go through the ad spinner with success and failure
 * callbacks, and a failed rematch falls back to the restart state. Elements scale in one after
 * another: the always-shown objects first, then the chosen state's group.
 */
using DG.Tweening;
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
		// Both states stay hidden until OpenState enables exactly one of them.
		this.rematchState.SetActive(false);
		this.restartState.SetActive(false);
	}

	public override void Show(bool with_animation = true)
	{
		ManualAdSystem.instance.OnLose();
		bool challenge = StaticHelper.levelController.currentLevel.IsChallenge();
		this.regularBackground.SetActive(!challenge);
		this.challengeState.SetActive(challenge);
		if (challenge)
		{
			BossData boss = StaticHelper.challengeController.GetBossForChallenge();
			// Without a boss the image keeps its previous sprite.
			if (boss != null)
			{
				this.bossImage.sprite = boss.sprite;
			}
		}
		this.skipButton.SetActive(this.ShouldShowSkipButton());
		base.Show(with_animation);
		// The state group waits 0.1 s per always-shown object. With 3 of them, those pop at 0, 0.1
		// and 0.2 s, and the group starts at 0.3 s.
		this.OpenState(this.ShouldShowRematchState(), with_animation, (this.objectsToAnimateAlways == null) ? 0f : (0.1f * (float)this.objectsToAnimateAlways.Length));
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
		this.canvasGroup.alpha = 0f;
		this.canvasGroup.DOFade(1f, FADE_DURATION).OnComplete(this.OnShowFinished);
		GameOver.Pop(this.objectsToAnimateAlways, 0f);
	}

	protected override void HideAnimation(bool with_animation = true)
	{
		this.canvasGroup.DOFade(0f, FADE_DURATION).OnComplete(this.OnHideFinished);
	}

	private void OpenState(bool inRematch, bool with_animation, float addedDelay = 0f)
	{
		this.rematchState.SetActive(inRematch);
		this.restartState.SetActive(!inRematch);
		// Outside the rematch state the challenge group is used for challenge levels and the
		// restart group otherwise.
		GameObject[] group = inRematch ? this.objectsToAnimationRematch : (StaticHelper.levelController.currentLevel.IsChallenge() ? this.objectsToAnimationStandardChallenge : this.objectsToAnimationRestart);
		if (with_animation)
		{
			GameOver.Pop(group, addedDelay);
		}
	}

	/// <summary>
	/// Each object scales in from nothing, 0.1 s after the one before it.
	/// </summary>
	private static void Pop(GameObject[] objects, float delay)
	{
		if (objects == null)
		{
			return;
		}
		for (int i = 0; i < objects.Length; i++)
		{
			Transform t = objects[i].transform;
			// Running scale tweens are killed without completing, so a repeated pop starts again
			// from zero.
			t.DOKill(false);
			t.localScale = Vector3.zero;
			// With a delay of 0.3, the object at index 2 starts at 0.5 s and takes 0.3 s.
			t.DOScale(1f, 0.3f).SetEase(Ease.OutBack).SetDelay(delay + 0.1f * (float)i);
		}
	}

	private bool ShouldShowRematchState()
	{
		return StaticHelper.levelController.currentLevel.IsChallenge() && SayKitConfigAccess.GetChallengeRematchEnabled();
	}

	public void OnRestartButton()
	{
		this.Hide(true);
		// The ad system is told about the restart before the game restarts.
		ManualAdSystem.instance.OnRestart();
		StaticHelper.gameController.Restart();
	}

	public void OnSkipButton()
	{
		// Hidden while the ad is pending; OnSkipBad brings it back.
		this.skipButton.SetActive(false);
		this.adFetchSpinner.SetAdId(SayKitApp.AD_VIDEO_SKIP_LEVEL);
		this.adFetchSpinner.Show(SaykitAds.ShowDoubleGemVideo, this.OnSkipOK, this.OnSkipBad);
	}

	public void OnSkipOK()
	{
		this.Hide(true);
		StaticHelper.levelController.SkipLevel();
	}

	public void OnSkipBad()
	{
		this.skipButton.SetActive(true);
	}

	public void OnRematchOK()
	{
		this.Hide(true);
		StaticHelper.gameController.Restart();
	}

	/// <summary>
	/// Without the rematch the player can still restart or give up.
	/// </summary>
	public void OnRematchBad()
	{
		// The level is a challenge here, so the restart state pops the standard challenge group at
		// once.
		this.OpenState(false, true, 0f);
	}

	private bool ShouldShowSkipButton()
	{
		int required = StaticHelper.levelController.currentLevel.IsChallenge() ? SayKitConfigAccess.GetSkipChallengeLoseReq() : SayKitConfigAccess.GetSkipLoseReq();
		// With a requirement of 3, the button shows from the third try on.
		return StaticHelper.levelController.currentLevelTries >= required;
	}

	public void OnRematchButton()
	{
		this.adFetchSpinner.SetAdId(SayKitApp.AD_VIDEO_REMATCH_CHALLENGE);
		this.adFetchSpinner.Show(SaykitAds.ShowDoubleGemVideo, this.OnRematchOK, this.OnRematchBad);
	}

	public void OnGiveUpChallengeButton()
	{
		this.Hide(true);
		StaticHelper.challengeController.GiveUpChallenge();
	}
}
