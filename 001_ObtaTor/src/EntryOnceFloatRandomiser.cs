/*
 * Animator state behaviour holding a float minimum and maximum; its state entry callback is empty.
 */
using UnityEngine;

public class EntryOnceFloatRandomiser : StateMachineBehaviour
{
	public float minimum;
	public float maximum;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}
