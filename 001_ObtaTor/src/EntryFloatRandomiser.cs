/*
 * Animator state machine behaviour holding a float range; its state machine entry callback is
 * empty.
 */
using UnityEngine;

public class EntryFloatRandomiser : StateMachineBehaviour
{
	public float minimum;
	public float maximum;
	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
}
