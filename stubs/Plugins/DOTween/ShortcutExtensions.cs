// Stand-in for DOTween's shortcut extensions (DG.Tweening): DO... methods that tween the properties of Transform,
// RectTransform, Rigidbody, CanvasGroup and Graphic/Image, each remembering its target so that DOKill / DOComplete /
// DOTween.Kill(target) find it.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		// ---- Transform: position ----

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Tweens.ValueV3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweens.Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration, snapping);
		}

		/// <summary>Moves in numJumps arcs of jumpPower height (world position) to endValue.</summary>
		public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return Jump(target, () => target.position, v => target.position = v, endValue, jumpPower, numJumps, duration, snapping);
		}

		static Tweener Jump(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
		{
			Tweener t = new Tweener(target, duration, tw =>
			{
				Vector3 start = getter();
				Vector3 end = tw.isRelative ? Tweens.Add(start, endValue) : endValue;
				return e =>
				{
					Vector3 v = Tweens.Lerp(start, end, e);
					v = new Vector3(v.x, v.y + Oscillation.JumpHeight(e, numJumps, jumpPower), v.z);
					setter(Tweens.Snap(v, snapping));
				};
			});
			return t;
		}

		// ---- Transform: rotation ----

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener(target, duration, tw => Oscillation.Rotation(tw, target.rotation, endValue, mode, q => target.rotation = q));
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener(target, duration, tw => Oscillation.Rotation(tw, target.localRotation, endValue, mode, q => target.localRotation = q));
		}

		// ---- Transform: scale ----

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Tweens.ValueV3(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		// ---- Transform: punches and shakes (they end where they started) ----

		/// <summary>Punches the local scale towards start + punch, then swings back (elasticity 0..1) and settles.</summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Oscillate(target, () => target.localScale, v => target.localScale = v,
				() => Oscillation.PunchPoints(punch, vibrato, elasticity, duration), duration, false);
		}

		/// <summary>Punches the local position.</summary>
		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			return Oscillate(target, () => target.localPosition, v => target.localPosition = v,
				() => Oscillation.PunchPoints(punch, vibrato, elasticity, duration), duration, snapping);
		}

		/// <summary>Punches the local position (same as DOPunchPosition).</summary>
		public static Tweener DOLocalPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			return DOPunchPosition(target, punch, duration, vibrato, elasticity, snapping);
		}

		/// <summary>Shakes the local position by up to strength on each axis.</summary>
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
		{
			return Oscillate(target, () => target.localPosition, v => target.localPosition = v,
				() => Oscillation.ShakePoints(new Vector3(strength, strength, strength), vibrato, randomness, fadeOut, duration), duration, snapping);
		}

		/// <summary>Shakes the local scale by up to strength on each axis.</summary>
		public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
		{
			return Oscillate(target, () => target.localScale, v => target.localScale = v,
				() => Oscillation.ShakePoints(new Vector3(strength, strength, strength), vibrato, randomness, fadeOut, duration), duration, false);
		}

		static Tweener Oscillate(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, System.Func<Vector3[]> points, float duration, bool snapping)
		{
			Tweener t = new Tweener(target, duration, tw =>
			{
				Vector3 start = getter();
				Vector3[] path = points();
				return e => setter(Tweens.Snap(Tweens.Add(start, Oscillation.Along(path, e)), snapping));
			});
			return t;
		}

		// ---- Kill / complete by target ----

		/// <summary>Kills the tweens made on this component (optionally completing them first). Returns how many.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		/// <summary>Sends the tweens made on this component to their end. Returns how many.</summary>
		public static int DOComplete(this Component target, bool withCallbacks = false)
		{
			return DOTween.Complete(target, withCallbacks);
		}

		// ---- RectTransform ----

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Tweens.ValueV2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return Tweens.Axis(target, () => AnchorPos3(target), v => target.anchoredPosition = new Vector2(v.x, v.y), 0, endValue, duration, snapping);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return Tweens.Axis(target, () => AnchorPos3(target), v => target.anchoredPosition = new Vector2(v.x, v.y), 1, endValue, duration, snapping);
		}

		/// <summary>The anchored position with the local z.</summary>
		public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Tweens.ValueV3(target, () => AnchorPos3(target), v =>
			{
				target.anchoredPosition = new Vector2(v.x, v.y);
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(p.x, p.y, v.z);
			}, endValue, duration, snapping);
		}

		static Vector3 AnchorPos3(RectTransform target)
		{
			Vector2 a = target.anchoredPosition;
			return new Vector3(a.x, a.y, target.localPosition.z);
		}

		// ---- Rigidbody ----

		public static Tweener DOMove(this Rigidbody target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Tweens.ValueV3(target, () => target.position, v => target.MovePosition(v), endValue, duration, snapping);
		}

		public static Tweener DORotate(this Rigidbody target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener(target, duration, tw => Oscillation.Rotation(tw, target.rotation, endValue, mode, q => target.MoveRotation(q)));
		}

		// ---- CanvasGroup, Graphic, Image ----

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Tweens.ValueF(target, () => target.alpha, v => target.alpha = v, endValue, duration, false);
		}

		/// <summary>Tweens the alpha of a UI graphic's colour (Image, Text, ...).</summary>
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return Tweens.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return Tweens.ValueC(target, () => target.color, c => target.color = c, endValue, duration);
		}

		/// <summary>Tweens an Image's fill amount towards a value clamped to 0..1.</summary>
		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			if (endValue < 0f) endValue = 0f;
			if (endValue > 1f) endValue = 1f;
			return Tweens.ValueF(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration, false);
		}
	}
}
