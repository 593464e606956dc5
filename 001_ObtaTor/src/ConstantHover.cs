using UnityEngine;

public class ConstantHover : MonoBehaviour
{
	public float magnitude;
	public float amplitude;
	public float offset;
	/// <summary>
	/// Private and unserialized, so it is never set from the Inspector.
	/// </summary>
	private Vector3 startPos;
	private void Start()
	{
	}
	private void Update()
	{
	}
}
