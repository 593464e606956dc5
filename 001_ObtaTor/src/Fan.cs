/*
 * Pushes rigidbodies on the ball layer that stay inside this trigger along the fan's up direction.
 * Scaling by mass gives each of them the same acceleration.
 */
using System;
using UnityEngine;

public class Fan : MonoBehaviour
{
	private const int LAYER_BALL = 10;

	[Range(0, 10000)]
	public float force;

	private void OnTriggerStay(Collider other)
	{
		ApplyForce(other);
	}

	private void ApplyForce(Collider other)
	{
		Rigidbody body = other.GetComponentInParent<Rigidbody>();

		if (body != null)
		{
			if (LAYER_BALL == body.gameObject.layer)
			{
				body.AddForce(transform.up  * body.mass * force * Time.fixedDeltaTime);
			}
		}
	}
}
