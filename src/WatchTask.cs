/*
 * Lets the player sit and watch TV once the TV image is showing. The player is placed at
 * finalposition, stands up after 6 seconds, and the quest completes 2 seconds after that. Without
 * the TV on, a "Switch on Tv" hint appears at most once every 3 seconds.
 */
using UnityEngine;

public class WatchTask : MonoBehaviour {

	bool dialog;

	bool isWatching;
	public Transform finalposition;
	void Start(){
		isWatching = false;
	}
	
	public void Sit () {

		// isWatching is never reset, so sitting happens only once.
		if (!isWatching && FindObjectOfType<TvTask>().TvImage.activeInHierarchy) {

			// The CharacterController is disabled first so that it does not override the direct
			// position and rotation set below. EndTask re-enables it.
			GameObject.FindWithTag("Player").GetComponent<CharacterController>().enabled=false;
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy=true;

			GameObject.FindWithTag("Player").transform.position=finalposition.position;
			GameObject.FindWithTag("Player").transform.localEulerAngles=finalposition.localEulerAngles;

			GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("sit");
			isWatching=true;

			// The use button stays hidden while seated and returns in Stand.
			SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);

			Invoke("Stand",6f);

		}
		else {

			if(!dialog){
				SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"Switch on Tv",3f);
				dialog=true;
				Invoke("resetDialog",3f);
			}
		}


	}

	void resetDialog(){
		dialog = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"Switch on Tv",3f);
		// The trigger collider is re-enabled after each hint.
		GetComponent<BoxCollider>().enabled = true;
	}

	public void Stand(){

		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();

		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy=false;
		GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("stand");
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,true);

		Invoke ("EndTask",2f);
	}

	public void EndTask(){
		GameObject.FindWithTag("Player").GetComponent<CharacterController>().enabled=true;
		FindObjectOfType<QuestSystem>().TaskComplete();
	}
}
