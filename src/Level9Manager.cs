/*
 * Reacts to a gift being dropped, by the gift's name. For "Gift_0" to "Gift_2", it enables the
 * collider of the Gift at the same index and activates the matching drop position. "Gift_3" locks
 * the player and completes the task two seconds later. Other names are ignored.
 */
using UnityEngine;

public class Level9Manager : MonoBehaviour {
    public GameObject[] Gifts;
    public GameObject[] GiftDropPos;
    public void OnGiftDropped(string name)
    {
        switch (name)
        {
            case "Gift_0":
                Gifts[0].GetComponent<BoxCollider>().enabled = true;
                GiftDropPos[0].SetActive(true);
                break;
            case "Gift_1":
                Gifts[1].GetComponent<BoxCollider>().enabled = true;
                GiftDropPos[1].SetActive(true);
                break;
            case "Gift_2":
                Gifts[2].GetComponent<BoxCollider>().enabled = true;
                GiftDropPos[2].SetActive(true);
                break;
            case "Gift_3":
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                Invoke("EndTask", 2f);
                break;
            default:
                break;
        }
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(isComplete:true);
    }
 }
