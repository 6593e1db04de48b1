/*
 * Loads the BPK_MainMenu scene whenever Escape is pressed.
 */
using UnityEngine;

public class toMainMenu : MonoBehaviour {

	void Start () {
	}
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("BPK_MainMenu");
		}
	}
}
