/*
 * On start, resets the player's scale to one, points the camera at CamPosition1 and disables the
 * level targets.
 */
using UnityEngine;

public class celebrate_valentine : MonoBehaviour {

    GameObject Player;

	// Use this for initialization
	void Start () {
        Player = GameObject.FindGameObjectWithTag("Player");
        Player.transform.localScale = Vector3.one;

        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CamPosition1").transform;
        
        FindObjectOfType<LevelTargets>().DisableTarget();
        if(GameObject.Find("DadCar"))
        {
            // Only the tag is cleared, so both cars stay in the scene.
            GameObject.Find("DadCar").tag = "Untagged";
        }

        if (GameObject.Find("BonusCar"))
        {
            GameObject.Find("BonusCar").tag = "Untagged";
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
