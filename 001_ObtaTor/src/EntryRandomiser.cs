/*
 * Animator state machine behaviour holding an int range; its state machine entry callback is
 * empty.
 */
using UnityEngine;

public class EntryRandomiser : StateMachineBehaviour
{
	public int minimum;
	public int maximum;
	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
}
