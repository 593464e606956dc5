using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A reversible tween of one value t on one target. Play runs t from the start of the script
/// range to its end, PlayReverse from its end to its start, over the duration given to Setup. A
/// RectTransform target takes t as its uniform localScale, a CanvasGroup target as its alpha.
/// </summary>
public class DualAnimation
{
	private RectTransform rectTarget;

	private CanvasGroup groupTarget;

	private float duration = 0.35f;

	private Action onSetupDone;

	private float from;

	private float to = 1f;

	private Action onUpdate;

	private Action onScriptDone;

	private Tween tween;

	private object tweenTarget;

	/// <summary>
	/// Points the animation at a new target. onDone runs at the end of every later play.
	/// </summary>
	public void Setup(RectTransform target, float duration, Action onDone)
	{
		this.rectTarget = target;
		this.groupTarget = null;
		this.duration = duration;
		this.onSetupDone = onDone;
	}

	public void Setup(CanvasGroup target, float duration, Action onDone)
	{
		this.rectTarget = null;
		this.groupTarget = target;
		this.duration = duration;
		this.onSetupDone = onDone;
	}

	/// <summary>
	/// Sets the range of t. onUpdate runs on each tween step and onDone at the end of each play.
	/// </summary>
	public void SetScriptBased(float from, float to, Action onUpdate, Action onDone)
	{
		this.from = from;
		this.to = to;
		this.onUpdate = onUpdate;
		this.onScriptDone = onDone;
	}

	/// <summary>
	/// Puts the target in a state at once, before a play starts from there.
	/// </summary>
	public void SetCurrentState(Action state)
	{
		if (state != null)
		{
			state();
		}
	}

	public void Play(Action onDone)
	{
		this.Run(this.from, this.to, onDone);
	}

	public void PlayReverse(Action onDone)
	{
		this.Run(this.to, this.from, onDone);
	}

	/// <summary>
	/// A new play on the same target replaces the running one; a play on another target leaves it
	/// running, so one DualAnimation can drive several targets in turn.
	/// </summary>
	private void Run(float start, float end, Action onPlayDone)
	{
		RectTransform rect = this.rectTarget;
		CanvasGroup group = this.groupTarget;
		object target = (rect != null) ? (object)rect : group;
		if (this.tween != null && this.tweenTarget == target)
		{
			this.tween.Kill(false);
		}
		Action update = this.onUpdate;
		Action scriptDone = this.onScriptDone;
		Action setupDone = this.onSetupDone;
		float t = start;
		DualAnimation.Apply(rect, group, t);
		this.tweenTarget = target;
		this.tween = DOTween.To(() => t, delegate(float x)
		{
			t = x;
			DualAnimation.Apply(rect, group, t);
			if (update != null)
			{
				update();
			}
		}, end, this.duration).OnComplete(delegate
		{
			if (scriptDone != null)
			{
				scriptDone();
			}
			if (setupDone != null)
			{
				setupDone();
			}
			if (onPlayDone != null)
			{
				onPlayDone();
			}
		});
	}

	private static void Apply(RectTransform rect, CanvasGroup group, float t)
	{
		if (rect != null)
		{
			rect.localScale = Vector3.one * t;
		}
		if (group != null)
		{
			group.alpha = t;
		}
	}
}
