using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar drawn by an Image's fill amount.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	[SerializeField]
	private Image fill;

	/// <summary>
	/// Tweens the fill to the given amount over dur seconds, then calls onDone.
	/// </summary>
	public void SetFill(float to, float dur, Action onDone)
	{
		if (fill == null)
		{
			fill = GetComponent<Image>();
		}
		fill.DOKill(false);
		fill.DOFillAmount(to, dur).OnComplete(delegate
		{
			if (onDone != null)
			{
				onDone();
			}
		});
	}
}
