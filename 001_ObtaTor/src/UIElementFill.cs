/// <summary>
/// Holds serialized references to a filled and an empty GameObject, progress and total counts, and
/// an element list. As shown, every method body is empty, and GetElementByIterator returns null for
/// any index.
/// </summary>
public class UIElementFill : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject FilledElement;
	
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject EmptyElement;
	
	private int progress;
	
	private int total;
	
	private System.Collections.Generic.List<UnityEngine.GameObject> elements;
	
	public void SetFill(int progress, int total)
	{
		
	}
	
	private void InitVisual()
	{
		
	}
	
	private void AddFilled()
	{
		
	}
	
	private void AddEmpty()
	{
		
	}
	
	public UnityEngine.GameObject GetElementByIterator(int it)
	{
		return null;
	}
	
	public void ForgetElement(int it)
	{
		
	}
}
