/// <summary>
/// Unity adds an Image alongside this component and blocks removing that Image while this stays
/// attached.
/// </summary>
[UnityEngine.RequireComponent(typeof(UnityEngine.UI.Image))]
public class UIGradient : UnityEngine.MonoBehaviour
{
	public UnityEngine.Gradient grad;
	
	public void Start()
	{
		
	}
	
	[Button("Update Image")]
	public void UpdateVisual()
	{
		
	}
}
