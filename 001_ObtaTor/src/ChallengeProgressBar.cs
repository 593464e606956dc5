/*
 * Shows one blob per boss of the current challenge set, lit for those beaten, with a fill image
 * running along the row. Init rebuilds the blobs, sets last to the beaten count and calls
 * PlayProgressAnim, which stores the set position in next and sequences the fill. An animated Show
 * then triggers blobs from last to next and moves last up to next.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeProgressBar : MonoBehaviour
{
	[SerializeField]
	private CanvasGroup canvas;

	[SerializeField]
	private RectTransform blobOwner;

	[SerializeField]
	private GameObject pBlob;

	[SerializeField]
	private Image fill;

	private GameObject[] blobs;
	private int last;
	private int next;
	private int goal;

	public void Init()
	{
		// Blobs of an earlier Init are removed first.
		if (blobs != null)
		{
			foreach (GameObject oldBlob in blobs)
			{
				UnityEngine.Object.Destroy(oldBlob);
			}
		}
		goal = StaticHelper.challengeController.GetCurrentSetBosses().Length;
		fill.fillAmount = 0f;
		blobs = new GameObject[goal];
		int num = (int)blobOwner.sizeDelta.x / blobs.Length;
		for (int i = 0; i < blobs.Length; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(pBlob, default(Vector3), default(Quaternion), blobOwner);
			GameObject blob2 = gameObject;
			// The clone's own lamps: lit for a beaten boss, unlit for the rest.
			Transform @object = blob2.transform.GetChild(0);
			Transform disabledObject = blob2.transform.GetChild(1);
			// Each slot is the owner's width divided evenly by the boss count, and the blob sits
			// at the slot's centre shifted left by 360: 720 units over 4 bosses gives centres at
			// -270, -90, 90 and 270.
			blob2.transform.localPosition = new Vector3((float)(num / 2 + num * i) - 360f, 0f, 0f);
			// When any boss is beaten, last ends as the beaten count, capped at the blob count.
			if (i < StaticHelper.challengeController.data.indexInSet)
			{
				last = i + 1;
				@object.gameObject.SetActive(value: true);
				disabledObject.gameObject.SetActive(value: false);
			}
			else
			{
				@object.gameObject.SetActive(value: false);
				disabledObject.gameObject.SetActive(value: true);
			}
			// Only the final blob, the boss, gets an intro: a double 1.4x pulse plus 29 quick
			// 720-degree spins.
			if (i == blobs.Length - 1)
			{
				Transform boss = blob2.transform.GetChild(2);
				boss.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.4f).SetLoops(2, LoopType.Yoyo);
				boss.DORotate(new Vector3(0f, 0f, 360 * 2), 0.08f, RotateMode.FastBeyond360).SetDelay(0.08f).SetLoops(29, LoopType.Restart);
				GameObject bossblob = boss.GetChild(0).gameObject;
				bossblob.SetActive(value: true);
				TweenCallback value = delegate
				{
					Transform disappearing = bossblob.transform.GetChild(1).GetChild(0);
					disappearing.DOScale(new Vector3(1.6f, 1.6f, 0f), 1f).SetEase(Ease.OutBack);
					disappearing.DOLocalRotate(new Vector3(0f, 0f, 360 * 6), 1f);
					disappearing.GetComponent<Image>().DOFade(0f, 1.5f).SetEase(Ease.InCubic);
				};
				Transform appearing = bossblob.transform.GetChild(0).GetChild(0);
				appearing.localScale = new Vector3(0f, 0f, 0f);
				// The appearing image grows from zero while spinning; at full scale it starts the
				// disappearing image, and when its 1.5s fade-in ends the boss overlay is switched
				// off.
				appearing.DOScale(new Vector3(1f, 1f, 0f), 1f).SetEase(Ease.OutBack).OnComplete(value);
				appearing.DOLocalRotate(new Vector3(0f, 0f, 360 * 6), 1f);
				appearing.GetComponent<Image>().DOFade(1f, 1.5f).SetEase(Ease.OutCubic)
					.OnComplete(delegate
					{
						bossblob.gameObject.SetActive(value: false);
					});
			}
			blobs[i] = blob2;
		}
		PlayProgressAnim();
	}

	public void Show(bool with_animation, float delay = 0.5f)
	{
		canvas.DOFade(1f, with_animation ? 0.35f : 0f);
		if (with_animation)
		{
			float num = fill.fillAmount;
			// Up to the next boss's blob; with every boss beaten there is none past the last.
			for (int i = last; i <= next && i < blobs.Length; i++)
			{
				blobs[i].GetComponent<Animator>().SetTrigger("Active");
				StaticHelper.audio.bossLineStepReached.Play();
				// Blob i maps to fill i/goal: goal 5, last 2 and next 3 tween the fill to 0.4 and
				// then 0.6.
				float to = (float)i / (float)goal;
				TweenCallback value = delegate
				{
					fill.DOFillAmount(to, 0.5f);
				};
				// While the fill has not passed its starting amount, the tween first waits delay
				// seconds.
				if (fill.fillAmount <= num)
				{
					DOTween.To(() => fill.fillAmount, delegate (float amount)
					{
						fill.fillAmount = amount;
					}, to, 0.5f).SetDelay(delay).OnPlay(value);
				}
				else
				{
					DOTween.To(() => fill.fillAmount, delegate (float amount)
					{
						fill.fillAmount = amount;
					}, to, 0.5f).OnPlay(value);
				}
			}
			last = next;
		}
	}

	public void Hide(bool with_animation)
	{
		canvas.DOFade(0f, with_animation ? 0.35f : 0f);
	}

	private void PlayProgressAnim()
	{
		next = StaticHelper.challengeController.data.indexInSet;
		TweenCallback value = delegate
		{
			fill.DOFillAmount(1f, 0.4f).SetEase(Ease.Linear);
		};
		TweenCallback value2 = delegate
		{
			fill.DOFillAmount(0f, 0f);
		};
		float fillDelay = 0f;
		Sequence sequence = DOTween.Sequence();
		// Every boss of the set is beaten.
		if (next >= goal)
		{
			fillDelay = 0.5f;
			if (last > 0)
			{
				// Replays the last beaten step: the fill snaps to (last-1)/goal and grows to
				// last/goal, with the whole sequence held back 0.5s.
				sequence.Append(fill.DOFillAmount((float)(last - 1) / (float)goal, 0f)).Append(fill.DOFillAmount((float)last / (float)goal, 0.5f)).SetDelay(fillDelay);
				sequence.Append(fill.DOFillAmount((float)last / (float)goal, 0f));
				// With goal 4 and next 4, last is 4, so one cycle empties the bar, refills it in
				// 0.4s and empties it again.
				for (int i = last; i <= next; i++)
				{
					sequence.AppendCallback(value2).Append(fill.DOFillAmount(1f, 0.4f)).Append(fill.DOFillAmount(0f, 0f));
				}
				// Ten zero-length yo-yo loops flick the fill, then the callback leaves it full.
				sequence.Append(fill.DOFillAmount(1f, 0f).SetLoops(10, LoopType.Yoyo)).AppendCallback(value);
			}
			else
			{
				sequence.Append(fill.DOFillAmount(1f, 0.5f)).SetDelay(fillDelay);
			}
		}
		else
		{
			if (last > 0)
			{
				// Same replay without the delay: goal 5 with two beaten bosses snaps to 0.2 and
				// grows to 0.4.
				sequence.Append(fill.DOFillAmount((float)(last - 1) / (float)goal, 0f)).Append(fill.DOFillAmount((float)last / (float)goal, 0.5f)).SetDelay(fillDelay);
			}
			for (int j = last; j < next; j++)
			{
				sequence.Append(fill.DOFillAmount((float)(j + 1) / (float)goal, 0.5f));
			}
		}
	}
}
