/*
 * A one-shot trigger that sends the wife to the table, disables the player's CharacterController
 * and hides the jump indicator. After that, Update sets her Walk animation until she is within 0.3
 * units of the table.
 */
using UnityEngine;
using UnityEngine.AI;

public class levelend : MonoBehaviour {
	public bool oncetrig;
	public Transform table;
	GameObject wife_instance;
 	// Use this for initialization
	void Start () {
		wife_instance=GameObject.Find("wife").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(oncetrig){
			if(Vector3.Distance(table.position,wife_instance.transform.position) <=0.3f)
			{	
				wife_instance.GetComponent<Animator>().SetBool("Walk",false);
			}
			
			else
			{
				wife_instance.GetComponent<Animator>().SetBool("Walk",true);
			}
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if(!oncetrig){
		oncetrig=true;
     	wife_instance.GetComponent<NavMeshAgent>().SetDestination(table.position);
		GameObject.FindWithTag("Player").GetComponent<CharacterController>().enabled=false;
		GameObject.Find("Jump Indicator").SetActive(false);
			// The task completes here only if the wife was already following, which
			// follow_Husband_surprise.Move sets.
			if(FindObjectOfType<follow_Husband_surprise>().move)
			{
				FindObjectOfType<QuestSystem>().TaskComplete(true);
			}
		}
	}
}
