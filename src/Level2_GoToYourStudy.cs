/*
 * On the first Player trigger entry, completes the current quest task and hides the first child.
 * Later entries do nothing.
 */
using UnityEngine;

public class Level2_GoToYourStudy : MonoBehaviour
{
    public Transform playerSitPos;

    Transform player;
    bool callOnce = true;
    void Start()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && callOnce)
        {
            callOnce = false;

            // player is stored here, but nothing in this class reads it.
            player = other.transform;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
   
}
