/*
 * On wake it hides DadCar and untags BonusCar when they exist. takecheque then shows the cheque
 * close-up, hides the HUD and opens the gift shop collider. Three seconds later clear_dialogue
 * returns the camera, closes the dialog and restores the HUD.
 */
using UnityEngine;

public class giving_checque : MonoBehaviour {
	public GameObject cheque;
	public Transform cheque_view;
	public GameObject giftshop;
	
	void Awake(){
		if(GameObject.Find("DadCar"))
			GameObject.Find("DadCar").SetActive(false);
		if(GameObject.Find("BonusCar"))
			GameObject.Find("BonusCar").tag="Untagged";
	}

	public void takecheque(){
		FindObjectOfType<SmoothFollow>().target=cheque_view;
		GameObject.Find ("bankwindow").SetActive(false);
		cheque.SetActive(true);
		cheque.transform.GetChild(0).gameObject.SetActive(true);
		Invoke("clear_dialogue",3f);
		SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
		giftshop.GetComponent<BoxCollider> ().enabled = true;
		giftshop.transform.GetChild (0).gameObject.SetActive (true);
	}
	void clear_dialogue()
	{

		FindObjectOfType<SmoothFollow> ().target = GameObject.Find("CameraFollow").transform;
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"",3f);
		// The cheque's collider stays off until the close-up view ends.
		cheque.GetComponent<BoxCollider>().enabled=true;
		SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
	}
}
