/*
 * Animator state behaviour holding an int minimum and maximum; its state entry callback is empty.
 */
using UnityEngine;

public class Randomiser : StateMachineBehaviour
{
	public int minimum;
	public int maximum;
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}
