using MEC;
using System.Collections.Generic;
using UnityEngine;

public partial class CustomizeInfo
{
	/// <summary>
	/// Hides every block, then shows the block for the page type (with its data), or the
	/// all-unlocked block when nothing is locked.
	/// </summary>
	private IEnumerator<float> _ShowInfoBlock(UnlockPageType type, UnlockPage data, int locked, bool with_animation)
	{
		// The block about to be shown is not hidden, so the delayed deactivation cannot catch it.
		CanvasGroup target = (locked == 0) ? allUnlocked : GetBlockForType(type).group;
		foreach (InfoBlock infoBlock in infoBlocks)
		{
			if (infoBlock.group != target && infoBlock.group.gameObject.activeSelf)
			{
				HideBlock(infoBlock.group, with_animation);
			}
		}
		if (allUnlocked != target && allUnlocked.gameObject.activeSelf)
		{
			HideBlock(allUnlocked, with_animation);
		}
		if (with_animation)
		{
			yield return Timing.WaitForSeconds(0.15f);
		}
		if (locked != 0)
		{
			UpdateInfoBlockData(type, data, locked);
		}
		ShowBlock(target, with_animation);
	}
}
