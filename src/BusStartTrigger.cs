/*
 * Trigger at the bus: the player entering starts SchoolBusMove and the engine sound, while an
 * object whose name contains "Girl" gets BusCheck set and is sent to LevelEndTrigger.
 */
using UnityEngine;

public class BusStartTrigger : MonoBehaviour
{

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            FindObjectOfType<SchoolBusMove>().BusMove = true;
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSENGINESOUND);
		}else if(collider.gameObject.name.Contains("Girl")){
			collider.gameObject.GetComponent<NPCFollow>().BusCheck=true;
			collider.gameObject.GetComponent<NPCFollow>().npcAgent.SetDestination(GameObject.Find("LevelEndTrigger").transform.position);
		}
    }
}
