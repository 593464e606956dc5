// Stand-in for LeanTween (global namespace): LeanTween.scale / cancel and the LTDescr settings the game uses
// (setEase, setLoopPingPong). The tweens run on the DOTween stand-in's player-loop timeline.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>Ease curves of LeanTween.</summary>
public enum LeanTweenType
{
	/// <summary>Overshoots and settles like a spring.</summary>
	easeSpring
}

/// <summary>One LeanTween tween; its setters return it for chaining.</summary>
public class LTDescr
{
	internal readonly GameObject gameObject;
	internal readonly Tweener tween;

	internal LTDescr(GameObject gameObject, Tweener tween)
	{
		this.gameObject = gameObject;
		this.tween = tween;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		tween.customEase = LeanTween.Curve(easeType);
		return this;
	}

	/// <summary>Goes to the end value and back, this many times (-1: forever).</summary>
	public LTDescr setLoopPingPong(int loops)
	{
		tween.SetLoops(loops < 0 ? -1 : System.Math.Max(1, loops) * 2, LoopType.Yoyo);
		return this;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> descrs = new List<LTDescr>();
	static bool hooked;

	/// <summary>Tweens the object's local scale to the value over time seconds (linear unless an ease is set).</summary>
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Hook();
		Transform t = gameObject.transform;
		Tweener tween = t.DOScale(to, time).SetEase(Ease.Linear).SetLink(gameObject);
		// The tween is found by its LTDescr only, so DOKill on the transform leaves it alone.
		LTDescr d = new LTDescr(gameObject, tween);
		tween.target = d;
		descrs.RemoveAll(x => !x.tween.IsActive());
		descrs.Add(d);
		return d;
	}

	/// <summary>Stops every LeanTween tween on the object, where it is.</summary>
	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr d in descrs.ToArray())
		{
			if (ReferenceEquals(d.gameObject, gameObject)) d.tween.Kill(false);
		}
		descrs.RemoveAll(x => !x.tween.IsActive());
	}

	internal static System.Func<float, float> Curve(LeanTweenType type)
	{
		switch (type)
		{
			case LeanTweenType.easeSpring:
				// A damped oscillation around the end: 0 at the start, past 1 early on, settling on 1.
				return t =>
				{
					float rest = 1f - t;
					return 1f - rest * rest * rest * (float)System.Math.Cos(2.5 * System.Math.PI * t);
				};
			default:
				return t => t;
		}
	}

	static void Hook()
	{
		if (hooked) return;
		hooked = true;
		EngineLoop.Resetting += () => descrs.Clear();
	}
}
