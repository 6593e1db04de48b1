/*
 * Makes the dog follow the player once SetBehavior is called: that disables the dog's collider and
 * tag, hides the use button, advances the objective and resumes the agent; Update then steers the
 * agent to the player's DogFollowPoint.
 */
using UnityEngine;
using UnityEngine.AI;

public class DogWalk : MonoBehaviour {
	
	public GameObject leash;
	
	// Use this for initialization
	private bool startWalking;
	
	private GameObject player;
	
	private NavMeshAgent dogAgent;
	
	void Start () {
		
		player = GameObject.FindWithTag("Player");
		dogAgent = gameObject.GetComponent<NavMeshAgent>();
		
	}
	// Update is called once per frame
	void Update () {
		
		if(startWalking)
		{
			
			// A stopped agent plays neither run nor walk; otherwise the player's run state is
			// copied, with speed 3.5 when running and 1.5 when walking.
			if(dogAgent.velocity.magnitude == 0)
			{
				
				gameObject.GetComponent<Animator>().SetBool("dogRun", false);
				gameObject.GetComponent<Animator>().SetBool("dogWalk", false);
			}
			
			else
			{
				
				if(player.GetComponent<PlayerController>().isRun)
				{
					gameObject.GetComponent<Animator>().SetBool("dogRun", true);
					gameObject.GetComponent<Animator>().SetBool("dogWalk", false);
					
					dogAgent.speed = 3.5f;
				}
				
				else
				{
					gameObject.GetComponent<Animator>().SetBool("dogRun", false);
					gameObject.GetComponent<Animator>().SetBool("dogWalk", true);
					
					dogAgent.speed = 1.5f;
				}
				
			}
			
			// The destination is refreshed every frame so the dog tracks the moving player.
			dogAgent.SetDestination(player.transform.Find("DogFollowPoint").position);
		}
		
		
		
	}
	
	public void SetBehavior()
	{
		gameObject.GetComponent<BoxCollider>().enabled = false;
		gameObject.tag = "Untagged";
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		startWalking = true;
		dogAgent.Resume();
		
	}
	
	void ActiveLeash()
	{
		leash.SetActive(true);
	}
}
