using UnityEngine;

public class TilingAdjuster : MonoBehaviour
{
	[SerializeField]
	private Vector3 originalScale;
	public void Start()
	{
		// The scale at start is the one the material's tiling was made for.
		if (originalScale == Vector3.zero)
			originalScale = transform.localScale;
		Apply();
	}
	[Button]
	public void Apply()
	{
		Renderer r = GetComponent<Renderer>();
		if (r == null || r.sharedMaterial == null || originalScale.x == 0f || originalScale.y == 0f)
			return;

		r.sharedMaterial.mainTextureScale = new Vector2(transform.localScale.x / originalScale.x, transform.localScale.y / originalScale.y);
	}
}
