/*
 * Shows the coin balance as a label and a pile of coin images whose top image depends on the
 * hundreds of coins. SetValue stores currentValue and picks the pile. UpdateValue and Show reload
 * it from the saved balance in gameController.data, while AddAmount previews the saved balance
 * plus an amount. When AddAmount runs on a hidden header, noUpdateOnNextOpen makes the next Show
 * keep that preview instead of reloading.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeaderCoins : UIHeader
{
	public void UpdateValue()
	{
		this.valueLabel.text = StaticHelper.gameController.data.coins.ToString();
		this.SetValue(StaticHelper.gameController.data.coins, false);
	}

	public override void Show(bool with_animation = true, bool popover = false)
	{
		base.Show(with_animation, popover);
		if (this.noUpdateOnNextOpen)
		{
			this.noUpdateOnNextOpen = false;
			return;
		}
		this.UpdateValue();
	}

	public void SetValue(int newValue, bool with_animation = true)
	{
		this.currentValue = newValue;
		// On an inactive header the label is written directly instead of tweened.
		if (!base.gameObject.activeSelf)
		{
			with_animation = false;
		}
		if (with_animation)
		{
			this.CoinReceiveAnimation();
		}
		else
		{
			this.valueLabel.text = this.currentValue.ToString();
			this.visual.localScale = Vector3.one;
		}
		// Each 100 coins moves one step up the pile, clamped to children 0 to 5: 250 coins picks
		// child 2, 750 picks 5, and any negative balance picks 0. Moving that child to last
		// sibling draws it on top.
		int num = newValue / 100;
		if (num < 0)
		{
			num = 0;
		}
		if (num > 5)
		{
			num = 5;
		}
		this.visual.GetChild(num).SetAsLastSibling();
	}

	public void AddAmount(int am)
	{
		if (!base.gameObject.activeSelf)
		{
			this.noUpdateOnNextOpen = true;
			this.SetValue(StaticHelper.gameController.data.coins + am, false);
			return;
		}
		this.SetValue(StaticHelper.gameController.data.coins + am, true);
	}

	public void CoinReceiveAnimation()
	{
		this.valueLabel.text = ((int)DOVirtual.EasedValue((float)this.currentValue, (float)StaticHelper.gameController.data.coins, this.value_time, this.value_ease, 0f, 0f)).ToString();
		// Killing tweens on the pile and resetting its scale keeps repeated calls from stacking
		// punches; the child rotations have their own targets and are not killed here.
		DOTween.Kill(this.visual, false);
		this.visual.localScale = Vector3.one;
		this.visual.DOPunchScale(Vector3.one * 1.1f, 0.3f, 1, 1f).SetAutoKill(true);
		// The six children turn in alternating directions, 36 degrees for the first three and 24
		// for the rest, over value_time.
		this.visual.GetChild(0).DOLocalRotate(new Vector3(0f, 0f, -36f), this.value_time, RotateMode.Fast).SetEase(this.value_ease).SetAutoKill(true);
		this.visual.GetChild(1).DOLocalRotate(new Vector3(0f, 0f, 36f), this.value_time, RotateMode.Fast).SetEase(this.value_ease).SetAutoKill(true);
		this.visual.GetChild(2).DOLocalRotate(new Vector3(0f, 0f, -36f), this.value_time, RotateMode.Fast).SetEase(this.value_ease).SetAutoKill(true);
		this.visual.GetChild(3).DOLocalRotate(new Vector3(0f, 0f, 24f), this.value_time, RotateMode.Fast).SetEase(this.value_ease).SetAutoKill(true);
		this.visual.GetChild(4).DOLocalRotate(new Vector3(0f, 0f, -24f), this.value_time, RotateMode.Fast).SetEase(this.value_ease).SetAutoKill(true);
		this.visual.GetChild(5).DOLocalRotate(new Vector3(0f, 0f, 24f), this.value_time, RotateMode.Fast).SetEase(this.value_ease).SetAutoKill(true);
		// Ends with the label set to the new value with no animation, replacing the eased text.
		this.SetValue(this.currentValue, false);
	}

	protected override void ShowAnimation(bool with_animation = true)
	{
		if (with_animation)
		{
			this.dua.Setup(this.popup, 0.35f, null);
			this.dua.SetScriptBased(0f, 1f, null, null);
			this.dua.Play(null);
		}
	}

	protected override void HideAnimation(bool with_animation = true)
	{
		// Unlike the show, the reverse plays even when with_animation is false.
		this.dua.SetScriptBased(0f, 1f, null, null);
		this.dua.PlayReverse(null);
	}

	public int currentValue;

	[SerializeField]
	private Text valueLabel;

	[SerializeField]
	private RectTransform visual;

	private float scale;

	public bool noUpdateOnNextOpen;

	/// <summary>
	/// Scaled in and out by the header's show and hide animations.
	/// </summary>
	[SerializeField]
	private RectTransform popup;

	[SerializeField]
	private float value_time = 0.5f;

	[SerializeField]
	private Ease value_ease = Ease.OutQuad;

	/// <summary>
	/// The shown balance; setting it updates the label and the pile.
	/// </summary>
	public int NumCoins
	{
		get
		{
			return this.currentValue;
		}
		set
		{
			this.SetValue(value, true);
		}
	}

	/// <summary>
	/// A punch of the coin pile to scale times its size over duration seconds.
	/// </summary>
	public void Bump(float scale, float duration)
	{
		// The punch adds scale minus one, so a scale of 1.2 punches by 0.2 of the size.
		this.visual.DOPunchScale(Vector3.one * (scale - 1f), duration, 1, 1f);
	}
}
