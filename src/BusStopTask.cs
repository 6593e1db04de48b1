/*
 * Waits until at least two kids reach the stop, then sends the bus, frees the player, and advances
 * the objective three seconds later.
 */
using UnityEngine;

public class BusStopTask : MonoBehaviour {

	// Use this for initialization
	bool done;
	public int Kids;
	void Start () {
		Kids = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// done keeps EndTask from being scheduled twice.
		if(!done)
		{
			if(Kids >= 2)
			{
				done =true;
				Invoke("EndTask",1f);
			}
		}
	}

	void EndTask () {
		FindObjectOfType<SchoolBusMove>().BusMove = true;
		GameObject.FindWithTag ("Player").GetComponent<PlayerController>().isBusy = false;
		Invoke ("ShowEnd",3f);

	}

	void ShowEnd () {

		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		FindObjectOfType<QuestSystem>().TaskComplete ();
	}
}
