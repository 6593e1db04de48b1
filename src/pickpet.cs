/*
 * Fires the petstill trigger as the animator leaves its state.
 */
using UnityEngine;

public class pickpet : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetTrigger("petstill");
	}
}
