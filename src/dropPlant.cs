/*
 * On entering its animator state, immediately fires the normal trigger so the animator moves on.
 */
using UnityEngine;

public class dropPlant : StateMachineBehaviour {

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetTrigger("normal");
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
}
