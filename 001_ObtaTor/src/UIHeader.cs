public class UIHeader : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Plain C# events are null with no subscribers, so raising them needs a null check.
	/// </summary>
	public event System.Action OnHidden;
	
	public event System.Action OnShown;
	
	private void Awake()
	{
		
	}
	
	private void Start()
	{
		
	}
	
	public void Setup(UIDirector owner)
	{
		
	}
	
	protected virtual void OnSetup()
	{
		
	}
	
	/// <summary>
	/// Default argument values come from the call's declared type, so overrides changing them are
	/// ignored when called through UIHeader.
	/// </summary>
	public virtual void Show(bool with_animation = true, bool popover = false)
	{
		
	}
	
	protected virtual void ShowAnimation(bool with_animation = true)
	{
		
	}
	
	public virtual void Hide(bool with_animation = true)
	{
		
	}
	
	protected virtual void HideAnimation(bool with_animation = true)
	{
		
	}
	
	public virtual void OnShowFinished()
	{
		
	}
	
	public virtual void OnHideFinished()
	{
		
	}
	
	public bool IsVisible()
	{
		return default(bool);
	}
	
	public bool IsInteractable()
	{
		return default(bool);
	}
	
	protected const float FADE_DURATION = 0.5f;
	
	protected UnityEngine.CanvasGroup canvasGroup;
	
	protected UIDirector owner;
}
