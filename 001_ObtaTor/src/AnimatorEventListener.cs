/*
 * Plays the linked particle system when called, and does nothing if none is assigned.
 */
using UnityEngine;

public class AnimatorEventListener : MonoBehaviour
{
	public ParticleSystem ps;
	public void PlayParticles() { if (ps != null) ps.Play(); }
}
