/*
 * Feeds the dog: starts its eating animation, shows this object's first child, and removes the
 * carried item before completing the task.
 */
using UnityEngine;

public class DogFoodTask : MonoBehaviour {

	// Use this for initialization

	public GameObject dog;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PutFood () {
		dog.GetComponent<Animator>().SetBool("dogEat",true);
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
		// Detaches the held item from the player, hides it and clears ToPickUp so nothing stays
		// carried.
		GameObject.FindGameObjectWithTag ("Player").GetComponent<InteractionManager>().ToPickUp.transform.SetParent(null);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<InteractionManager>().ToPickUp.SetActive(false);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<InteractionManager>().ToPickUp = null;
		FindObjectOfType<QuestSystem>().TaskComplete ();

	}
}
