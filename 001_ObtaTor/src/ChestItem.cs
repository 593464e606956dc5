/*
 * Runs one chest in the chest room. PlayAppearAnimation resets it, takes the room's next reward
 * and either locks it with a repeating shake or makes it clickable. A click, while the room allows
 * it, asks the room to consume a key, pulses the chest and then shows and claims the reward, after
 * which Hide fades the panel and turns the chest off. The opened flag keeps a chest from being
 * opened twice.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChestItem : MonoBehaviour
{
	[SerializeField]
	private GameObject chestObject;

	[SerializeField]
	private Animator chestAnimator;

	[SerializeField]
	private CanvasGroup rewardPanel;

	[SerializeField]
	private Text gemsAmountText;

	[SerializeField]
	private GameObject coinsSmall;

	[SerializeField]
	private GameObject coinsMedium;

	[SerializeField]
	private GameObject coinsLarge;

	[SerializeField]
	private GameObject ballReward;

	[SerializeField]
	private BallThumbnailUI ballThumbnail;

	private ChestRoom chestRoom;

	private ChestRoom.ChestReward reward;

	private bool opened;

	private Vector3 originalChestScale;

	private Sequence lockedTween;

	private void Awake()
	{
		// The chest must sit under a ChestRoom; the reward panel starts invisible and inactive.
		chestRoom = GetComponentInParent<ChestRoom>();
		rewardPanel.alpha = 0f;
		rewardPanel.gameObject.SetActive(value: false);
	}

	public void Hide()
	{
		// Stops the locked shake before the 0.3s unscaled fade, which then deactivates the whole
		// chest.
		lockedTween.Kill();
		rewardPanel.DOFade(0f, 0.3f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			gameObject.SetActive(value: false);
		});
	}

	public void animate()
	{
		chestAnimator.SetBool("Idle", value: true);
	}

	public void OnClick()
	{
		// TryOpen already calls animate on success; this call also sets Idle when TryConsumeKey
		// fails.
		if (chestRoom.IsInteractable() && !opened)
		{
			TryOpen();
			animate();
		}
	}

	public void PlayAppearAnimation()
	{
		opened = false;
		// Shrinks the chest to 0.1 and clears Idle before the next reward is drawn.
		chestObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		chestAnimator.SetBool("Idle", value: false);
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		SetupRewardData(chestRoom.GetNextChestReward());
		if (chestRoom.NextChestLocked)
		{
			SetLocked();
		}
		else
		{
			gameObject.GetComponent<Image>().raycastTarget = true;
		}
	}

	private void TryOpen()
	{
		// Without a key the chest stays shut; once opened it takes no further clicks.
		if (!chestRoom.TryConsumeKey())
		{
			return;
		}
		opened = true;
		animate();
		// A 1.35x pulse out and back, 0.25s each way, so a chest at scale 1 peaks at 1.35 and the
		// reward follows after 0.5s.
		chestObject.transform.DOScale(chestObject.transform.localScale * 1.35f, 0.25f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InOutSine)
			.OnComplete(delegate
			{
				PlayShowRewardAnimation();
			});
	}

	private void SetupRewardData(ChestRoom.ChestReward _reward)
	{
		reward = _reward;
		// Any other reward type leaves the panel as it was.
		switch (reward.type)
		{
		case ChestRoom.RewardType.COINS_SMALL:
		case ChestRoom.RewardType.COINS_MEDIUM:
		case ChestRoom.RewardType.COINS_LARGE:
			// Coin rewards hide the ball thumbnail, the ball label and the gem text.
			rewardPanel.gameObject.SetActive(value: true);
			ballThumbnail.gameObject.SetActive(value: false);
			ballReward.SetActive(value: false);
			gemsAmountText.gameObject.SetActive(value: false);
			gemsAmountText.transform.GetChild(0).gameObject.SetActive(value: false);
			// The reward size chooses the coin pile.
			switch (reward.type)
			{
			case ChestRoom.RewardType.COINS_SMALL:
				coinsSmall.SetActive(value: true);
				coinsMedium.SetActive(value: false);
				coinsLarge.SetActive(value: false);
				break;
			case ChestRoom.RewardType.COINS_MEDIUM:
				coinsLarge.SetActive(value: false);
				coinsSmall.SetActive(value: false);
				coinsMedium.SetActive(value: true);
				break;
			case ChestRoom.RewardType.COINS_LARGE:
				coinsLarge.SetActive(value: true);
				coinsMedium.SetActive(value: false);
				coinsSmall.SetActive(value: false);
				break;
			}
			break;
		case ChestRoom.RewardType.BALL:
			rewardPanel.gameObject.SetActive(value: true);
			ballThumbnail.gameObject.SetActive(value: true);
			ballReward.SetActive(value: true);
			// The room resolves which ball this reward gives; the gem text is shown but left
			// empty.
			ballThumbnail.ApplyBallVisual(chestRoom.GetBallForReward(reward));
			gemsAmountText.gameObject.SetActive(value: true);
			gemsAmountText.text = string.Empty;
			gemsAmountText.transform.GetChild(0).gameObject.SetActive(value: false);
			break;
		}
	}

	private void SetLocked()
	{
		opened = false;
		// SetHidden sets opened back to true, so a locked chest ignores OnClick even though it
		// still takes raycasts.
		SetHidden();
		// Seven 0.1s turns make a 0.7s shake. It repeats on unscaled time until the chest is locked
		// again or hidden.
		lockedTween.Kill();
		lockedTween = DOTween.Sequence().Append(chestObject.transform.DOLocalRotate(new Vector3(0f, 0f, 5f), 0.1f)).Append(chestObject.transform.DOLocalRotate(new Vector3(0f, 0f, -5f), 0.1f))
			.Append(chestObject.transform.DOLocalRotate(new Vector3(0f, 0f, 3f), 0.1f))
			.Append(chestObject.transform.DOLocalRotate(new Vector3(0f, 0f, -3f), 0.1f))
			.Append(chestObject.transform.DOLocalRotate(new Vector3(0f, 0f, 2f), 0.1f))
			.Append(chestObject.transform.DOLocalRotate(new Vector3(0f, 0f, -2f), 0.1f))
			.Append(chestObject.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.1f))
			.SetDelay(2f)
			.SetLoops(-1)
			.SetUpdate(isIndependentUpdate: true);
		gameObject.GetComponent<Image>().raycastTarget = true;
	}

	private void SetHidden()
	{
		// Clears any tilt left by the shake and marks the chest as opened.
		chestObject.transform.localRotation = Quaternion.identity;
		opened = true;
	}

	private void PlayUnlockAnimation()
	{
		SetHidden();
		gameObject.GetComponent<Image>().raycastTarget = false;
		chestObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		chestObject.transform.DOScale(originalChestScale, 0.3f).SetEase(Ease.OutCubic).SetUpdate(isIndependentUpdate: true)
			.OnComplete(delegate
			{
				animate();
				chestObject.transform.DOPunchScale(chestObject.transform.localScale * 0.2f, 0.3f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InOutSine);
				DOTween.Sequence().SetDelay(1f).OnComplete(delegate
				{
					PlayShowRewardAnimation();
				});
			});
	}

	private void PlayShowRewardAnimation()
	{
		// The panel appears at once, and the reward is claimed in the same call.
		rewardPanel.gameObject.SetActive(value: true);
		rewardPanel.alpha = 1f;
		OnRewardAnimationFinished();
	}

	private void OnRewardAnimationFinished()
	{
		// The room pays coins, or unlocks and equips the ball.
		chestRoom.ClaimChestReward(reward);
		Hide();
	}

	private void OnClickNoKeys()
	{
	}
}
