/*
 * Plays a spray particle system while V is held or when SprayIxnofen is called, and stops it
 * through StopSpray. EndLevel reports the quest task complete and clears the player's busy flag.
 */
using UnityEngine;

public class IxnofenController : MonoBehaviour
{
    public ParticleSystem spray;
    bool gameend;
    bool spraying;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.V))
        {
            SprayIxnofen();
        }
    }

    public void SprayIxnofen()
    {
        // The spraying flag stops Play from restarting the particles on every frame the key is
        // held.
        if (!spraying)
        {
            spraying = true;
            spray.Play();
        }
    }

    public void StopSpray()
    {
        spraying = false;
        spray.Stop();
    }
    public void EndLevel()
    {
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
