/*
 * Relays an animation event call to the OnAnimFinished UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class ChallengeRoomAnimationListener : MonoBehaviour
{
	public void OnAnimationFinished()
	{
		this.OnAnimFinished.Invoke();
	}

	public UnityEvent OnAnimFinished;
}
