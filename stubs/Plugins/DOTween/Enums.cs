// Stand-in for DOTween's enums (DG.Tweening): Ease, LoopType, RotateMode, ShakeRandomnessMode.
namespace DG.Tweening
{
	/// <summary>Easing curves. Unset means the default ease (OutQuad).</summary>
	public enum Ease
	{
		Unset,
		Linear,
		InSine, OutSine, InOutSine,
		OutQuad, InOutQuad,
		InCubic, OutCubic, InOutCubic,
		OutQuart,
		OutCirc,
		OutElastic,
		InBack, OutBack, InOutBack
	}

	/// <summary>How a tween repeats: from the start, or back and forth.</summary>
	public enum LoopType
	{
		Restart,
		Yoyo
	}

	/// <summary>How a rotation tween reads its end value.</summary>
	public enum RotateMode
	{
		/// <summary>The shortest way to the end rotation, never beyond 360 degrees.</summary>
		Fast,
		/// <summary>Turns through the Euler angles as given, so 720 is two full turns.</summary>
		FastBeyond360
	}

	/// <summary>How the direction of each shake step is picked.</summary>
	public enum ShakeRandomnessMode
	{
		/// <summary>Any angle within the randomness from the reversed previous direction.</summary>
		Full
	}
}
