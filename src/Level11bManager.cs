/*
 * Tracks five gift deliveries, using items and targets as parallel arrays indexed by the gifts
 * count. Dropping a gift advances the objective, hides that target's marker, and parents the gift
 * to the target at zero offset. It then either enables the next gift for pickup or ends the task
 * three seconds after the fifth.
 */
using UnityEngine;

public class Level11bManager : MonoBehaviour {

    int gifts;
    public GameObject[] items;
    public GameObject[] targets;
	void Start ()
    {
        gifts = 0;
        // Nine seconds after start, the direction arrow is pointed at the first gift.
        Invoke("TargetAssign", 9); 
    }
    void TargetAssign()
    {
        FindObjectOfType<DirectionalArrowController>().target = items[0].transform;
    }
    public void OnGiftDropped()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        // Child 0 of a target is its marker; ItemPicked shows it and a drop hides it.
        targets[gifts].transform.GetChild(0).gameObject.SetActive(false);
        items[gifts].transform.parent = targets[gifts].transform;
        items[gifts].transform.localPosition = Vector3.zero;
        items[gifts].transform.localEulerAngles = Vector3.zero;
        gifts++;
        if (gifts == 5)
        {
            Invoke("EndTask", 3);
        }
        else
        {
            // e.g. after the second drop gifts is 2, so items[2] becomes pickable and its first
            // child is shown.
            items[gifts].tag = "PickupItem";
            items[gifts].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    public void ItemPicked()
    {
        targets[gifts].transform.GetChild(0).gameObject.SetActive(true);
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
