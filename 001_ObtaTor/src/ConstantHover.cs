/*
 * Bobs the object along local up, around the local position it had at Start.
 */
using UnityEngine;

public class ConstantHover : MonoBehaviour
{
	public float magnitude;
	public float amplitude;
	public float offset;
	private Vector3 startPos;
	private void Start()
	{
		startPos = transform.localPosition;
	}
	private void Update()
	{
		// Amplitude is the peak offset, magnitude the speed and offset the phase; amplitude 0.5
		// moves it between -0.5 and +0.5.
		transform.localPosition = startPos + Vector3.up * amplitude * Mathf.Sin(Time.time * magnitude + offset);
	}
}
