// Stand-in for DOTween's enums (DG.Tweening): Ease, LoopType, RotateMode, ShakeRandomnessMode, UpdateType.
namespace DG.Tweening
{
	/// <summary>Easing curves. Unset means the default ease (OutQuad).</summary>
	public enum Ease
	{
		Unset,
		Linear,
		InSine, OutSine, InOutSine,
		InQuad, OutQuad, InOutQuad,
		InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart,
		InQuint, OutQuint, InOutQuint,
		InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc,
		InElastic, OutElastic, InOutElastic,
		InBack, OutBack, InOutBack,
		InBounce, OutBounce, InOutBounce
	}

	/// <summary>How a tween repeats: from the start, back and forth, or adding its change each loop.</summary>
	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}

	/// <summary>How a rotation tween reads its end value.</summary>
	public enum RotateMode
	{
		/// <summary>The shortest way to the end rotation, never beyond 360 degrees.</summary>
		Fast,
		/// <summary>Turns through the Euler angles as given, so 720 is two full turns.</summary>
		FastBeyond360,
		/// <summary>The end value is added to the start rotation around the world axes.</summary>
		WorldAxisAdd,
		/// <summary>The end value is added to the start rotation around the local axes.</summary>
		LocalAxisAdd
	}

	/// <summary>How the direction of each shake step is picked.</summary>
	public enum ShakeRandomnessMode
	{
		/// <summary>Any angle within the randomness from the reversed previous direction.</summary>
		Full,
		/// <summary>Half that spread, for a steadier back-and-forth.</summary>
		Harmonic
	}

	/// <summary>The loop a tween advances in. The stand-in advances all of them once per frame on the player loop.</summary>
	public enum UpdateType
	{
		Normal,
		Late,
		Fixed
	}
}
