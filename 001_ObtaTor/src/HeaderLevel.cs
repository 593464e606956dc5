/*
 * Drives the level header: a level label and a radial star meter (pStar) inside a star view
 * canvas. OnSetup and Show reset the progress trackers to -1, and LevelCreated sets the meter from
 * the three collected-star flags. Each OnStarProgress call pops the current star image, moves the
 * meter with animation and launches a flying star clone from the bucket. SetStarProgress keeps the
 * three trackers in step with the meter's finished event, which re-targets until the meter settles
 * on the newest target.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeaderLevel : UIHeader
{
	protected override void OnSetup()
	{
		// The template star is hidden, and the StarUI clones left under starParent by earlier
		// flights are destroyed before the trackers reset.
		this.pStar.gameObject.SetActive(false);
		this.starParent.DestroyChildren<StarUI>(false);
		this.lastVisualProgress = -1f;
		this.expectedVisualProgress = -1f;
		this.lastProgress = -1f;
		this.pStar.PlayDefaultAnimation(0.2f, false);
		this.pStar.pActualFullValue = GlobalParameters.GetMaxTotalStars();
		this.pStar.meter.SetPercentFast(0.5f);
	}

	public override void Show(bool with_animation = true, bool popover = false)
	{
		base.Show(with_animation, popover);
		if (GlobalParameters.IsLastLevel())
		{
			this.levelLabel.text = SayKitLocalizedUIText.SafeGetText("Last_world", "Last World");
			if (StaticHelper.gameController.localizedFont != null && this.levelLabel.font != StaticHelper.gameController.localizedFont)
			{
				this.levelLabel.font = StaticHelper.gameController.localizedFont;
			}
		}
		else
		{
			this.levelLabel.text = SayKitLocalizedUIText.SafeGetText("Level", "Level");
			if (StaticHelper.gameController.localizedFont != null && this.levelLabel.font != StaticHelper.gameController.localizedFont)
			{
				this.levelLabel.font = StaticHelper.gameController.localizedFont;
			}
			// Freeplay levels, or levels with levelHardType 0 or below, give "Level 7"; harder
			// levels show group and sub-level, as "Level 3-2".
			this.levelLabel.text += ((GlobalParameters.IsFreeplayLevel() || GameController.levelHardType <= 0) ? (" " + GameController.LevelIndex) : string.Concat(new object[]
			{
				" ",
				GameController.levelGroupIndex,
				"-",
				GameController.subLevelIndex
			}));
		}
		// This test runs after either branch, so it also replaces "Last World": LevelIndex 40 (or
		// 0) with levelHardType 0 shows "-".
		if (GameController.LevelIndex % 20 == 0 && GameController.levelHardType <= 0)
		{
			this.levelLabel.text = "-";
		}
		// Clearing both trackers makes the next progress value count as new and measures its gain
		// from -1.
		this.lastProgress = -1f;
		this.lastVisualProgress = -1f;
	}

	public void LevelCreated()
	{
		// All three passes act on the same pStar, each resetting it to the minimum and then
		// completing or cleaning it by that slot's flag.
		for (int i = 0; i < 3; i++)
		{
			if (GlobalParameters.CurrStarsCollected[i])
			{
				this.pStar.SetMeterDirectToMin();
				this.pStar.DoComplete(false);
			}
			else
			{
				this.pStar.SetMeterDirectToMin();
				this.pStar.DoClean();
			}
		}
		if (GlobalParameters.HasAllStars())
		{
			DualAnimation dua = this.starViewCanvas.GetAnimator().dua;
			dua.SetScriptBased(1f, 0f, null, null);
			dua.PlayReverse(null);
		}
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
		base.ShowAnimation(with_animation);
		this.starViewCanvas.GetAnimator().dua.SetScriptBased(0f, 1f, null, null);
		this.starViewCanvas.GetAnimator().dua.Play(null);
	}

	protected override void HideAnimation(bool with_animation = true)
	{
		// Raycast blocking is turned on before the hided check, so it changes even when the star
		// view is already hidden; HideStars turns it off instead.
		this.starViewCanvas.blocksRaycasts = true;
		if (this.hided)
		{
			return;
		}
		this.starViewCanvas.GetAnimator().dua.SetScriptBased(0f, 1f, null, null);
		this.starViewCanvas.GetAnimator().dua.PlayReverse(null);
	}

	public void HideStars(bool with_animation = false)
	{
		this.starViewCanvas.blocksRaycasts = false;
		if (this.hided)
		{
			return;
		}
		this.starViewCanvas.GetAnimator().dua.SetScriptBased(0f, 1f, null, null);
		this.starViewCanvas.GetAnimator().dua.PlayReverse(null);
	}

	public void ShowStars()
	{
		this.starViewCanvas.blocksRaycasts = true;
		if (this.showing)
		{
			return;
		}
		this.starViewCanvas.GetAnimator().dua.SetScriptBased(0f, 1f, null, null);
		this.starViewCanvas.GetAnimator().dua.Play(null);
	}

	public void OnStarProgress(float prc, BucketBase fromBucket)
	{
		if (this.stars == null)
		{
			return;
		}
		// The star image is snapped to scale one and tweened back over 0.15 s to the scale it had
		// at the call, including any mid-tween scale.
		Vector3 from = this.stars[(int)GlobalParameters.pActualStarType].rectTransform.localScale;
		LeanTween.cancel(this.stars[(int)GlobalParameters.pActualStarType].gameObject);
		this.stars[(int)GlobalParameters.pActualStarType].rectTransform.localScale = Vector3.one;
		LeanTween.scale(this.stars[(int)GlobalParameters.pActualStarType].gameObject, from, 0.15f);
		this.SetStarProgress(GlobalParameters.GetCurrentStarsProgress(GlobalParameters.pActualStarType), true);
		this.SpawnStars(GlobalParameters.GetCurrentStarsProgress(GlobalParameters.pActualStarType), fromBucket.transform.position);
	}

	private void SpawnStars(float progTotal, Vector3 from)
	{
		from = StaticHelper.cameraController.cam.WorldToScreenPoint(from);
		from = StaticHelper.cameraController.uiCam.ScreenToWorldPoint(from);
		from.z = 0f;
		// One clone per call, so the loop's spreads collapse: ResetForward gets progTotal - 1 and
		// the jump radius is just circleRadius.
		int num = 1;
		for (int i = 0; i < num; i++)
		{
			StarUI starUI = UnityEngine.Object.Instantiate<StarUI>(this.pStar, this.starParent.position, this.starParent.rotation, this.starParent);
			starUI.heStar.sprite = this.pStar.heStar.sprite;
			starUI.heStar.color = AssetTable.instance.goals.starSmallerColor;
			starUI.heStar.transform.position = from;
			// Random.Range(0, 4) gives 0 to 3, so the scale is 0.8 times 0.8, 0.933, 1.067 or 1.2,
			// which is 0.64 up to 0.96.
			starUI.heStar.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f) * Mathf.Lerp(0.8f, 1.2f, (float)UnityEngine.Random.Range(0, 4) / 3f);
			starUI.gameObject.name = "ASTAR " + i;
			int index = i;
			starUI.meter.ResetForward(progTotal - 1f / (float)num + (float)index / (float)num);
			starUI.pMinValue = starUI.meter.value;
			starUI.pActualFullValue = Mathf.Max(starUI.meter.value, progTotal);
			starUI.meter.SetDurationTime(0.5f + 0.05f * (float)i);
			starUI.finished += delegate(StaticRadialVisualScript m, float fam)
			{
				starUI.hiddenTween.Play(delegate()
				{
					UnityEngine.Object.Destroy(starUI.gameObject);
				});
			};
			starUI.heStar.transform.GetComponent<RectTransform>().DOJump(AssetTable.instance.camScale1f * (UnityEngine.Random.insideUnitCircle * (this.circleRadius + this.circleRadius * 2f / 3f * (float)i / (float)num)), AssetTable.instance.camScale1f * 200f, 1, 0.5f + UnityEngine.Random.value * 0.1f, false).SetRelative(true);
			starUI.heStar.transform.GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, -60f);
			UnityEngine.Object.Destroy(starUI.heStar.GetComponent<global::UnityEngine.UI.Outline>());
		}
		// After 0.65 s, past the longest 0.6 s jump, the header meter is set to progTotal without
		// animation; the delay ignores time scale.
		DOVirtual.DelayedCall(0.65f, delegate()
		{
			this.SetStarProgress(progTotal, false);
		}, true);
	}

	private void SetStarProgress(float p, bool with_animation = true)
	{
		bool isActiveAndEnabled = base.isActiveAndEnabled;
		if (with_animation && !isActiveAndEnabled)
		{
			with_animation = false;
		}
		if (p == this.lastProgress)
		{
			this.pStar.pValue = p;
			return;
		}
		this.lastProgress = p;
		StaticRadialVisualScript staticRadialVisualScript = this.pStar.pMeter();
		this.expectedVisualProgress = p;
		// Taken before any handler runs, so the gap is measured from the last settled value.
		float duration = this.ComputeVisualSpeed(p);
		Action<StaticRadialVisualScript, float> @event = delegate(StaticRadialVisualScript m, float fam)
		{
			this.stars[(int)GlobalParameters.pActualStarType].color = Color.white;
			Vector3 to = this.stars[(int)GlobalParameters.pActualStarType].rectTransform.localScale;
			LeanTween.cancel(this.stars[(int)GlobalParameters.pActualStarType].gameObject);
			this.stars[(int)GlobalParameters.pActualStarType].rectTransform.localScale = Vector3.one;
			LeanTween.scale(this.stars[(int)GlobalParameters.pActualStarType].gameObject, to, 0.15f);
		};
		// Runs when the meter finishes. Short of the target it keeps moving forward. Past it, it
		// re-targets to the reached value. Reaching the target removes both handlers.
		Action<StaticRadialVisualScript, float> value = null;
		value = delegate(StaticRadialVisualScript m, float fam)
		{
			if (fam >= this.expectedVisualProgress)
			{
				m.finished -= @event;
				m.finished -= value;
				if (fam > this.expectedVisualProgress)
				{
					this.SetStarProgress(fam, true);
				}
			}
			else
			{
				m.ResetForward(fam);
			}
			this.lastVisualProgress = fam;
		};
		staticRadialVisualScript.finished += @event;
		staticRadialVisualScript.finished += value;
		if (p > 0f)
		{
			this.pStar.heStar.color = AssetTable.instance.goals.starColor;
		}
		if (with_animation)
		{
			staticRadialVisualScript.SetDurationFormula();
			// The meter's reading b is kept, pMeter gets the lower of the last settled value and
			// p, b is restored with SetPercentFast, and only then is the move to p started.
			float b = staticRadialVisualScript.pMeter;
			staticRadialVisualScript.pMeter = Mathf.Min(this.lastVisualProgress, p);
			int emissionDelta = 0;
			staticRadialVisualScript.SetPercentFast(b);
			staticRadialVisualScript.SetPercent(p, emissionDelta, false);
			// A gain under about a quarter star bounces and a larger one plays the closed
			// animation: 1.0 to 1.2 bounces, 1.0 to 1.5 closes. Right after a reset, any p of 0 or
			// more is at least 1 above -1 and closes.
			if (p - this.lastVisualProgress < 0.2499f)
			{
				this.pStar.PlayDefaultBounceOnAnimation(null);
			}
			else
			{
				this.pStar.PlayClosedAnimation(null);
			}
			staticRadialVisualScript.SetDurationFormula();
			staticRadialVisualScript.SetDurationTime(duration);
		}
		else
		{
			staticRadialVisualScript.SetPercentFast(p);
			// Calling the finish handler with fam equal to p removes both handlers and sets
			// lastVisualProgress to p, so the white pop never runs on this path.
			value(staticRadialVisualScript, p);
			staticRadialVisualScript.finished -= value;
		}
	}

	[SerializeField]
	private Text levelLabel;

	[SerializeField]
	[Header("Stars")]
	private RectTransform starFlyLocation;

	[SerializeField]
	private RectTransform starView;

	[SerializeField]
	private CanvasGroup starViewCanvas;

	[SerializeField]
	private RectTransform starParent;

	[SerializeField]
	private Image[] stars;

	[SerializeField]
	private StarUI pStar;

	[SerializeField]
	private float starViewHiddenY;

	[SerializeField]
	private float starViewShownY;

	/// <summary>
	/// Radius, in canvas pixels, of the circle the flying stars jump into.
	/// </summary>
	[SerializeField]
	private float circleRadius = 60f;

	/// <summary>
	/// Seconds for the meter to move to p: half a second per star of change, 0.2 s at the least.
	/// </summary>
	private float ComputeVisualSpeed(float p)
	{
		// From 1 to 3 stars gives 1 s; from 1 to 1.2 gives 0.1, raised to 0.2; right after a
		// reset, p = 2 gives 1.5 s.
		return Mathf.Max(0.2f, Mathf.Abs(p - this.lastVisualProgress) * 0.5f);
	}

	/// <summary>
	/// Meter value the finish handler last reported, or -1 after a reset.
	/// </summary>
	private float lastVisualProgress;

	/// <summary>
	/// Last target passed to SetStarProgress, used to skip repeats.
	/// </summary>
	private float lastProgress;

	private float expectedVisualProgress;
}
