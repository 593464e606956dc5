using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Key slots in the header. Challenge mode counts the keys still needed instead of those held.
/// </summary>
public class KeysHeader : UIHeader
{
	private void Start()
	{
		this.UpdateAmount();
	}

	/// <summary>
	/// The key count may have changed while the header was hidden, so each show refreshes it.
	/// </summary>
	public override void Show(bool with_animation = true, bool popover = false)
	{
		base.Show(with_animation, popover);
		this.UpdateAmount();
	}

	public Transform GetTransformForAmount()
	{
		int currentAmount = this.GetCurrentAmount();
		switch (currentAmount)
		{
		// Amounts 1 and 2 both map to slot 0, and from 3 to 5 the slot is amount minus 2. Above 5
		// the amount itself is the index.
		case 1:
			return this.container.GetChild(0);
		case 2:
			return this.container.GetChild(0);
		case 3:
			return this.container.GetChild(1);
		case 4:
			return this.container.GetChild(2);
		case 5:
			return this.container.GetChild(3);
		default:
			return this.container.GetChild(currentAmount);
		}
	}

	public void UpdateAmount()
	{
		this.SetAmount(StaticHelper.keyController.data.keys);
	}

	public void OnKeyReachedUI()
	{
		this.UpdateAmount();
		// Clamped to slot 0 as in SetAmount, so an amount of zero still has a slot to bounce.
		Transform child = this.container.transform.GetChild(Mathf.Max(0, this.GetCurrentAmount() - 1));
		Image component = child.GetChild(0).GetComponent<Image>();
		LeanTween.cancel(component.gameObject);
		component.transform.localScale = Vector3.one;
		LeanTween.scale(component.gameObject, Vector3.one * 1.1f, 0.1f).setLoopPingPong(1);
	}

	public void SetAmount(int amount)
	{
		int currentAmount = this.GetCurrentAmount();
		// Clamped to slot 0 so an amount of zero still has a slot to tint.
		Transform child = this.container.GetChild(Mathf.Max(0, currentAmount - 1));
		if (this.lastAmount < amount)
		{
			if (currentAmount == 1)
			{
				child.GetChild(0).GetComponent<Image>().color = AssetTable.instance.keysView.filledColor;
			}
			else
			{
				child.GetChild(0).GetComponent<Image>().color = AssetTable.instance.keysView.emptyKeyColor;
			}
		}
		else if (currentAmount == 0)
		{
			child.GetChild(0).GetComponent<Image>().color = AssetTable.instance.keysView.lastKeyColor;
		}
		// Slot i shows the full icon when i is below the amount; an amount of 3 fills slots 0 to 2.
		for (int i = 0; i < 5; i++)
		{
			bool active = i < currentAmount;
			Transform child2 = this.container.GetChild(i);
			child2.GetChild(0).gameObject.SetActive(active);
			child2.GetChild(1).gameObject.SetActive(!active);
		}
		this.lastAmount = amount;
	}

	public void BounceIcon(Transform iconTransform)
	{
		if (this.bounceIconTween != null)
		{
			// Kill(true) completes the previous punch, so the icon returns to its scale before the
			// new one starts.
			this.bounceIconTween.Kill(true);
		}
		this.bounceIconTween = null;
		this.bounceIconTween = iconTransform.DOPunchScale(Vector3.one * 0.3f, 0.3f, 1, 1f).SetAutoKill(true);
	}

	private int GetCurrentAmount()
	{
		int result = StaticHelper.keyController.data.keys;
		if (!StaticHelper.keyController.HaveEnoughKeysForChestRoom() && StaticHelper.levelController.currentLevel != null && StaticHelper.levelController.currentLevel.IsChallenge())
		{
			// Counts the plain keys not yet picked up minus one, or the challenge's key count minus
			// one.
			result = ((GlobalParameters.ChallengeMeta == null) ? ((from k in StaticHelper.challengeController.list
			where !k.IsUnlocked() && k.GetType() == typeof(Key)
			select k).Count<Key>() - 1) : (GlobalParameters.ChallengeMeta.keys - 1));
		}
		return result;
	}

	[SerializeField]
	private Sprite spriteFull;

	[SerializeField]
	private Sprite spriteEmpty;

	[SerializeField]
	public RectTransform container;

	[SerializeField]
	private Color keyEmptyColor;

	private Tween bounceIconTween;

	private int lastAmount;
}
