/*
 * Base for a screen panel that controls its visibility through a CanvasGroup. Setup must run
 * first: it makes sure the group exists, stores the director and calls the OnSetup hook. After
 * that, Show and Hide switch input on or off at once and fade alpha with DOTween. The fade
 * completions raise OnShown or OnHidden, and subclasses can override OnSetup and the animation
 * hooks.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	protected const float FADE_DURATION = 0.35f;

	protected CanvasGroup canvasGroup;

	protected UIDirector owner;

	protected DualAnimation dua = new DualAnimation();

	protected bool showing;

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
		// Awake only fetches a CanvasGroup that is already there, so one is added here when Awake
		// found none; Show, Hide and IsVisible need Setup to have run first.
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
		// Moving the panel to the last sibling draws it over the other children of its parent.
		base.transform.SetAsLastSibling();
		base.gameObject.SetActive(true);
		this.canvasGroup.interactable = true;
		this.canvasGroup.blocksRaycasts = true;
		// Killing the group's tweens stops a running hide fade, so its completion cannot
		// deactivate the object after this show.
		this.canvasGroup.DOKill(false);
		if (with_animation)
		{
			this.ShowAnimation(true);
		}
		else
		{
			// The instant path skips OnShowFinished, so OnShown is raised only when animating.
			this.canvasGroup.alpha = 1.0f;
		}
	}

	/// <summary>
	/// The base fades in and calls OnShowFinished; overrides do their own animation and call it.
	/// </summary>
	protected virtual void ShowAnimation(bool with_animation = true)
	{
		this.canvasGroup.DOFade(1f, FADE_DURATION).OnComplete(this.OnShowFinished);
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
			// The instant path deactivates the object directly and does not go through
			// OnHideFinished, so OnHidden is not raised.
			this.canvasGroup.alpha = 0.0f;
			base.gameObject.SetActive(false);
		}
	}

	protected virtual void HideAnimation(bool with_animation = true)
	{
		this.canvasGroup.DOFade(0f, FADE_DURATION).OnComplete(this.OnHideFinished);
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
		// A panel in the middle of a fade counts as visible: alpha 0.5 returns true, while alpha 0
		// or an inactive parent returns false.
		return this.gameObject.activeInHierarchy && this.canvasGroup.alpha > 0.01f;
	}

	public bool IsInteractable()
	{
		return this.IsVisible() && this.canvasGroup.interactable;
	}

	public void SetGameObjectActive(bool active) => base.gameObject.SetActive(active);
}
