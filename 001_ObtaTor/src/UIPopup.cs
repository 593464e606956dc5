/*
 * Gives a popup the same show and hide contract as a panel, built on a CanvasGroup that Setup
 * makes sure exists, but its animation hooks wait instead of fading. Show turns input on at once,
 * and after a delayed call of 0.35 seconds it sets alpha to 1 and raises OnShown. Hide turns input
 * off at once, and after the same delay it sets alpha to 0, deactivates the object and raises
 * OnHidden. Both delayed calls are bound to the canvas group, so the DOKill at the start of Show
 * or Hide cancels a call the other one left pending.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup : MonoBehaviour
{
	protected const float FADE_DURATION = 0.35f;

	protected CanvasGroup canvasGroup;

	protected UIDirector owner;

	public event Action OnHidden;

	public event Action OnShown;

	private void Awake()
	{
		this.canvasGroup = base.GetComponent<CanvasGroup>();
	}

	private void Start()
	{
	}

	public void Setup(UIDirector owner)
	{
		if (this.canvasGroup == null)
		{
			this.canvasGroup = base.gameObject.AddComponent<CanvasGroup>();
		}
		this.owner = owner;
		this.OnSetup();
	}

	protected virtual void OnSetup()
	{
	}

	public virtual void Show(bool with_animation = true)
	{
		// Drawing the popup last among its siblings puts it on top of them.
		base.transform.SetAsLastSibling();
		base.gameObject.SetActive(true);
		this.canvasGroup.interactable = true;
		this.canvasGroup.blocksRaycasts = true;
		// Killing first cancels a pending hide call, which would otherwise deactivate the popup
		// after it reappears.
		this.canvasGroup.DOKill(false);
		if (with_animation)
		{
			this.ShowAnimation(true);
		}
		else
		{
			// The instant show sets alpha but raises no OnShown.
			this.canvasGroup.alpha = 1.0f;
		}
	}

	protected virtual void ShowAnimation(bool with_animation = true)
	{
		// No tween: alpha keeps its value for 0.35 seconds, then jumps to 1. The call is the group's,
		// so a Hide before then kills it.
		DOVirtual.DelayedCall(0.35f, delegate()
		{
			this.canvasGroup.alpha = 1.0f;
			this.canvasGroup.gameObject.AddComponent<GraphicRaycaster>();
			this.OnShowFinished();
		}).SetTarget(this.canvasGroup);
	}

	public virtual void Hide(bool with_animation = true)
	{
		this.canvasGroup.DOKill(false);
		this.canvasGroup.interactable = false;
		this.canvasGroup.blocksRaycasts = false;
		if (with_animation)
		{
			this.HideAnimation(true);
		}
		else
		{
			this.canvasGroup.alpha = 0.0f;
			base.gameObject.SetActive(false);
		}
	}

	protected virtual void HideAnimation(bool with_animation = true)
	{
		DOVirtual.DelayedCall(0.35f, delegate()
		{
			// The object stays active and drawn at its old alpha until this runs, or until a Show
			// kills this call.
			this.canvasGroup.alpha = 0.0f;
			this.OnHideFinished();
		}).SetTarget(this.canvasGroup);
	}

	public virtual void OnShowFinished()
	{
		if (this.OnShown != null)
		{
			this.OnShown();
		}
	}

	public virtual void OnHideFinished()
	{
		base.gameObject.SetActive(false);
		if (this.OnHidden != null)
		{
			this.OnHidden();
		}
	}

	public bool IsVisible()
	{
		// Because the hide delay leaves alpha unchanged, a popup being hidden still reports
		// visible until the call runs, although IsInteractable is already false.
		return this.gameObject.activeInHierarchy && this.canvasGroup.alpha > 0.01f;
	}

	public bool IsInteractable()
	{
		return this.IsVisible() && this.canvasGroup.interactable;
	}

	public void SetGameObjectActive(bool active) => base.gameObject.SetActive(active);
}
