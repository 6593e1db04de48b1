/*
 * Points the follow camera at CAM and hides the first child of DAD(Clone). Two seconds later it
 * walks this agent to goal, and seven seconds after that it shows the firework and completes the
 * task.
 */
using UnityEngine;
using UnityEngine.AI;

public class enter_Bankl : MonoBehaviour {
	public Transform CAM;
	NavMeshAgent nav;
	Animator anim;
	public Transform goal;

	void Awake () {
		FindObjectOfType<SmoothFollow> ().target = CAM;
		GameObject.Find("DAD(Clone)").transform.GetChild(0).gameObject.SetActive(false);
		nav = GetComponent<NavMeshAgent>();
		anim=GetComponent<Animator>();

		Invoke ("MoveInBank",2f);
	}
	void Update () {

	}
	public void MoveInBank(){
		
		nav.SetDestination(goal.position);
		anim.SetFloat("motion",1);
		Invoke ("end",7f);
	}
	void end(){
		GameObject.Find("LevelCompleteFirework2").transform.GetChild(0).gameObject.SetActive(true);
		FindObjectOfType<QuestSystem>().TaskComplete(true);

	}
}
