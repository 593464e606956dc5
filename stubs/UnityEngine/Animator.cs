// Stand-in for Unity's Animator, AnimatorStateInfo and StateMachineBehaviour (UnityEngine): the animator keeps the
// parameters set on it (a trigger is a bool that stays set, as no state machine consumes it); no animation is played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Replaced, never changed in place, so a copied animator keeps its own values.
		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public void SetTrigger(string name)
		{
			this.SetBool(name, true);
		}

		public void SetBool(string name, bool value)
		{
			Dictionary<string, bool> copy = new Dictionary<string, bool>(this.m_Bools);
			copy[name] = value;
			this.m_Bools = copy;
		}

	}

	/// <summary>Information about an animator state; the stand-in plays no states, so it carries no values.</summary>
	public struct AnimatorStateInfo
	{
	}

	/// <summary>A script on an animator state; the stand-in animator has no states, so these are never called.</summary>
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
		{
		}
	}
}
