/*
 * Fills and shows an info block for each unlock page type. Blocks are looked up by type, and their
 * text shows a locked count or, for Gems pages, GetValueForUnlockedCount. They fade in with a
 * slight scale settle, or fade out and then deactivate. The unlock button only forwards to
 * OnClickUnlockGems.
 */
using DG.Tweening;
using MEC;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class CustomizeInfo : MonoBehaviour
{
	[Serializable]
	public class InfoBlock
	{
		public CanvasGroup group;

		public UnlockPageType type;
	}

	[SerializeField]
	private InfoBlock[] infoBlocks;

	[SerializeField]
	private CanvasGroup allUnlocked;

	public Action OnClickUnlockGems;

	public void ShowInfoBlock(UnlockPageType type, UnlockPage data, int locked, bool with_animation = true)
	{
		// Starts _ShowInfoBlock as a MEC coroutine and returns without waiting for it.
		Timing.RunCoroutine(_ShowInfoBlock(type, data, locked, with_animation));
	}

	public void UpdateInfoBlockState(UnlockPageType type, UnlockPage data)
	{
		InfoBlock blockForType = GetBlockForType(type);
		Text text = blockForType.group.GetComponentInChildren<Text>(includeInactive: true);
		// Pages without visuals keep the text as it was; the locked count here comes from the page
		// itself, unlike UpdateInfoBlockData.
		if (data.visuals != null)
		{
			text.text = (type == UnlockPageType.Gems) ? data.GetValueForUnlockedCount().ToString() : data.GetLockedItemCount().ToString();
		}
	}

	private void UpdateInfoBlockData(UnlockPageType type, UnlockPage data, int locked)
	{
		InfoBlock blockForType = GetBlockForType(type);
		Text componentInChildren = blockForType.group.GetComponentInChildren<Text>(includeInactive: true);
		// Coin pages show the price of the next unlock, other pages the locked count.
		componentInChildren.text = (type == UnlockPageType.Gems) ? data.GetValueForUnlockedCount().ToString() : locked.ToString();
		ProgressBar componentInChildren2 = blockForType.group.GetComponentInChildren<ProgressBar>(includeInactive: true);
		if (componentInChildren2 != null)
		{
			// The progress row is hidden; this game has no levels-for-gems progress.
			componentInChildren2.transform.parent.gameObject.SetActive(value: false);
		}
	}

	private InfoBlock GetBlockForType(UnlockPageType type)
	{
		List<InfoBlock> source = new List<InfoBlock>(infoBlocks);
		// First throws when no block matches the type, so every page type in use needs one.
		return source.First((InfoBlock ib) => ib.type == type);
	}

	private void ShowBlock(CanvasGroup block, bool with_animation = true)
	{
		if (with_animation)
		{
			// The block starts clear at 1.1 scale and, after 0.25s, fades in and settles to 1 over
			// 0.15s.
			block.alpha = 0f;
			block.gameObject.SetActive(value: true);
			CanvasGroup block2 = block;
			block.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
			float delay = 0.15f;
			block2.DOFade(1f, delay).SetDelay(0.25f);
			block.transform.DOScale(new Vector3(1f, 1f, 1f), delay).SetDelay(0.25f);
		}
		else
		{
			block.alpha = 1f;
			block.transform.localScale = new Vector3(1f, 1f, 1f);
			block.gameObject.SetActive(value: true);
		}
	}

	private void HideBlock(CanvasGroup block, bool with_animation = true)
	{
		if (with_animation)
		{
			CanvasGroup block3 = block;
			float delay = 0.15f;
			block3.DOFade(0f, delay);
			// The deactivation waits the same 0.15s as the fade, so the block disappears only once
			// it is invisible.
			Timing.CallDelayed(0.15f, delegate
			{
				block.transform.gameObject.SetActive(value: false);
			});
		}
		else
		{
			// The instant path also resets the scale a show animation may have left above 1.
			block.transform.localScale = new Vector3(1f, 1f, 1f);
			block.alpha = 0f;
			block.transform.gameObject.SetActive(value: false);
		}
	}

	public void OnButtonUnlockGems()
	{
		// Customize checks the price and pays. The callback is optional.
		if (OnClickUnlockGems != null)
		{
			OnClickUnlockGems();
		}
	}
}
