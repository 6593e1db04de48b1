/*
 * Fires the pickplantstill trigger as the animator leaves its state.
 */
using UnityEngine;

public class pickPlant : StateMachineBehaviour {

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetTrigger("pickplantstill");
	}
}
