/*
 * Turns the object each frame by rotation, in degrees per second about each local axis.
 */
using UnityEngine;

public class ConstantRotation : MonoBehaviour
{
	public Vector3 rotation;
	private void Update()
	{
		transform.Rotate(rotation * Time.deltaTime);
	}
}
