/*
 * Sets up a power-restoring scene. On start, the BoxCollider on every `DoorOpener` is turned off.
 * Public methods hide the `lightUp` object and complete the quest.
 */
using UnityEngine;

public class restoring_electricity : MonoBehaviour {

    public GameObject lightUp;

	// Use this for initialization
	void Start () {

        DoorOpener[] doorOpener = FindObjectsOfType<DoorOpener>();
        foreach (DoorOpener item in doorOpener)
        {
            // Assumes every `DoorOpener` has a BoxCollider.
            item.GetComponent<BoxCollider>().enabled =false;
        }

	}
	
	// Update is called once per frame
	void Update () {
		
	}



    public void light_up_scene()
    {
        lightUp.SetActive(false);

    }



    public void leveldone()
    {
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
