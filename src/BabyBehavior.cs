/*
 * Plays a crying sound at start; StartBehavior turns the baby into a pickup handled by DropTask
 * and enables the end task's collider.
 */
using UnityEngine;

public class BabyBehavior : MonoBehaviour {

	// Use this for initialization

	public GameObject endTask;

	void Start () {
		SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BABYCRYINGSOUND);
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void StartBehavior(){
		gameObject.tag = "PickupItem";
		gameObject.GetComponent<BabyBehavior>().enabled = false;
		gameObject.GetComponent<DropTask>().enabled = true;
		endTask.GetComponent<BoxCollider>().enabled = true;
		Invoke("ShowPickUp",1f);
	}

	void ShowPickUp () {

		// Sets the pickup target before showing the button, one second after StartBehavior.
		FindObjectOfType<InteractionManager>().ToPickUp = gameObject;
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);

	}
}
