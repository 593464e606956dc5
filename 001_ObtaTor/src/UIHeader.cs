/*
 * Shows and hides a UI panel by fading a CanvasGroup with DOTween. It toggles interactivity and
 * raycast blocking, and raises OnShown or OnHidden when a fade completes. Setup adds a CanvasGroup
 * when Awake found none. Subclasses extend the panel through OnSetup and the virtual animation
 * methods.
 */
using DG.Tweening;

public class UIHeader : UnityEngine.MonoBehaviour
{
	public event System.Action OnHidden;
	
	public event System.Action OnShown;
	
	private void Awake()
	{
		this.canvasGroup = base.GetComponent<UnityEngine.CanvasGroup>();
	}
	
	private void Start()
	{
		
	}
	
	public void Setup(UIDirector owner)
	{
		// Awake only looks up an existing CanvasGroup, so a missing one is added here; Show and
		// Hide dereference it.
		if (this.canvasGroup == null)
		{
			this.canvasGroup = base.gameObject.AddComponent<UnityEngine.CanvasGroup>();
		}
		this.owner = owner;
		this.OnSetup();
	}
	
	protected virtual void OnSetup()
	{
		
	}
	
	public virtual void Show(bool with_animation = true, bool popover = false)
	{
		if (popover)
		{
			// Making this the last sibling draws the panel above its siblings.
			base.transform.SetAsLastSibling();
		}
		// The panel must be reactivated here because OnHideFinished deactivated it.
		base.gameObject.SetActive(true);
		this.canvasGroup.interactable = true;
		this.canvasGroup.blocksRaycasts = true;
		// Killing without completing stops a running fade-out, so its OnHideFinished cannot
		// deactivate the panel after this Show.
		this.canvasGroup.DOKill(false);
		if (with_animation)
		{
			this.ShowAnimation(true);
		}
		else
		{
			this.canvasGroup.alpha = 1.0f;
			this.OnShowFinished();
		}
	}
	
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
			this.canvasGroup.alpha = 0.0f;
			this.OnHideFinished();
		}
	}
	
	protected virtual void HideAnimation(bool with_animation = true)
	{
		this.canvasGroup.DOFade(0f, FADE_DURATION).OnComplete(this.OnHideFinished);
	}
	
	public virtual void OnShowFinished()
	{
		this.showing = true;
		this.hided = false;
		if (this.OnShown != null)
		{
			this.OnShown();
		}
	}
	
	public virtual void OnHideFinished()
	{
		this.showing = false;
		this.hided = true;
		// Deactivation waits until the fade-out ends, so the panel stays visible while it fades.
		base.gameObject.SetActive(false);
		if (this.OnHidden != null)
		{
			this.OnHidden();
		}
	}
	
	public bool IsVisible()
	{
		// An alpha of 0.01 or less counts as invisible even while the object is active.
		return base.gameObject.activeInHierarchy && this.canvasGroup.alpha > 0.01f;
	}
	
	public bool IsInteractable()
	{
		return this.IsVisible() && this.canvasGroup.interactable;
	}
	
	protected const float FADE_DURATION = 0.5f;
	
	protected UnityEngine.CanvasGroup canvasGroup;
	
	protected UIDirector owner;
	
	protected DualAnimation dua = new DualAnimation();
	
	protected bool showing;
	
	protected bool hided;
}
