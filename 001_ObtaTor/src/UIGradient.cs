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
		this.UpdateVisual();
	}
	
	[Button("Update Image")]
	public void UpdateVisual()
	{
		// A 256 x 1 strip sampled from grad, left to right, becomes the Image's sprite.
		UnityEngine.Texture2D texture = new UnityEngine.Texture2D(256, 1);
		for (int i = 0; i < 256; i++)
		{
			texture.SetPixel(i, 0, this.grad.Evaluate(i / 255f));
		}
		texture.Apply();
		this.GetComponent<UnityEngine.UI.Image>().sprite = UnityEngine.Sprite.Create(texture, new UnityEngine.Rect(0f, 0f, 256f, 1f), new UnityEngine.Vector2(0.5f, 0.5f));
	}
}
