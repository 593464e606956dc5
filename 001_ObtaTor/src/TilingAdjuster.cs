using UnityEngine;

public class TilingAdjuster : MonoBehaviour
{
	[SerializeField]
	private Vector3 originalScale;
	public void Start() { }
	[Button]
	public void Apply() { }
}
