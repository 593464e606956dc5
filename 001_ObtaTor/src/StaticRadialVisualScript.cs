using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Radial meter drawn by an Image's fillAmount (value / fullValue). SetPercent moves value toward
/// a target at the set speed and raises finished with the reached value on arrival.
/// </summary>
public class StaticRadialVisualScript : MonoBehaviour
{
	/// <summary>
	/// Units per second when the duration follows the formula instead of a set time.
	/// </summary>
	private const float FORMULA_SPEED = 1f;

	public Image fill;

	public float fullValue = 1f;

	public float value;

	private float target;

	private float speed = FORMULA_SPEED;

	private bool moving;

	public event Action<StaticRadialVisualScript, float> finished;

	public float pMeter
	{
		get
		{
			return this.value;
		}
		set
		{
			this.value = value;
			this.UpdateFill();
		}
	}

	private void Update()
	{
		if (!this.moving)
		{
			return;
		}
		this.value = Mathf.MoveTowards(this.value, this.target, this.speed * Time.deltaTime);
		this.UpdateFill();
		if (this.value == this.target)
		{
			this.moving = false;
			if (this.finished != null)
			{
				this.finished(this, this.value);
			}
		}
	}

	/// <summary>
	/// Restarts the move toward the current target from the given value.
	/// </summary>
	public void ResetForward(float from)
	{
		this.pMeter = from;
		this.moving = true;
	}

	public void SetDurationFormula()
	{
		this.speed = FORMULA_SPEED;
	}

	/// <summary>
	/// The rest of the move takes this long (a tenth of the formula speed at the least).
	/// </summary>
	public void SetDurationTime(float time)
	{
		this.speed = Mathf.Max(Mathf.Abs(this.target - this.value) / Mathf.Max(time, 0.01f), FORMULA_SPEED * 0.1f);
	}

	/// <summary>
	/// emission is the particle count of the star effect; this meter draws no particles.
	/// </summary>
	public void SetPercent(float p, int emission, bool fast)
	{
		if (fast)
		{
			this.SetPercentFast(p);
			return;
		}
		this.target = p;
		this.moving = true;
	}

	public void SetPercentFast(float p)
	{
		this.target = p;
		this.moving = false;
		this.pMeter = p;
	}

	private void UpdateFill()
	{
		if (this.fill != null)
		{
			this.fill.fillAmount = Mathf.Clamp01(this.value / Mathf.Max(this.fullValue, 0.0001f));
		}
	}
}
