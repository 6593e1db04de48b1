/*
 * Turns NPCPopulation objects on when their colliders enter this trigger and off when they leave.
 * Other colliders are ignored.
 */
using UnityEngine;

public class NPCSpawner : MonoBehaviour {


	void OnTriggerExit(Collider other)
    {
		NPCPopulation npc = other.GetComponent<NPCPopulation> ();

		if(npc)
			npc.DisableNPC();
	}

	void OnTriggerEnter(Collider other)
    {
		NPCPopulation npc = other.GetComponent<NPCPopulation>();
		if(npc)
            npc.EnableNPC();
	}
}
