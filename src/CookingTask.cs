/*
 * Runs the stove task: PanPlaced swaps the drop collider for the cook collider, then
 * UseCookingStove plays the sound, locks the player at the stove in the cooking animation, lights
 * fire and smoke, and finishes after five seconds.
 */
using UnityEngine;

public class CookingTask : MonoBehaviour {

	public Collider Drop;
	public Collider Cook;

	public bool placePan;
	public bool UseStove;

	public GameObject fire;
	public Transform finalposition;
	public GameObject Smoke;

	public void UseCookingStove () {

		// UseStove stops a second use from restarting the timers.
		if(placePan && !UseStove)
		{
			if(UserPrefs.isSound)
			{
				GetComponent<AudioSource>().Play();
			}

			Invoke("startFire",1);
			Invoke("startSmoke",2);
			GameObject.FindWithTag ("Player").GetComponent<PlayerController>().isBusy = true;
			GameObject.FindWithTag("Player").transform.position = finalposition.position;
			GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;

			UseStove = true;

			GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
			Invoke("CompleteTask",5);
		}
	}

	public void PanPlaced () {
		placePan = true;
		Cook.enabled =true;
		Drop.enabled = false;
	}

	void startFire () {
		fire.SetActive(true);
	}

	void startSmoke () {
		Smoke.SetActive(true);
	}

	void CompleteTask() {
		// Level 18 hands over to the breakfast-placing step instead of ending here, leaving the
		// player busy.
		if (Constants.selectedLevel==18)
		{
			FindObjectOfType<PlaceBreakfastOnTable>().StartBehavior();
		}
		else
		{
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
			FindObjectOfType<QuestSystem>().TaskComplete ();
		}
	}

	void End () {
		
	}
}
