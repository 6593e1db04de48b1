/*
 * One of several spots where the player places meat, allowed only while the Grill's FindPetFood
 * reports hasPlate. Placing a piece disables this spot's collider so it fills only once, then
 * plays the pick animation. It parents a fresh copy of meat at this spot's origin, laid flat by
 * the 90-degree X turn, and ResetPlayer unlocks the player after three seconds.
 */
using UnityEngine;

public class DropMeat : MonoBehaviour
{

    public bool dropped;
    public GameObject meat;
    public DropMeat drop1;
    public DropMeat drop2;

    public void MeatDrop()
    {
        if (GameObject.Find("Grill").GetComponent<FindPetFood>().hasPlate)
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            dropped = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            GetComponent<BoxCollider>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("pickBag");
            GameObject placedMeat = Instantiate(meat);
            placedMeat.transform.parent = this.transform;
            placedMeat.transform.localPosition = new Vector3(0, 0, 0);
            placedMeat.transform.localEulerAngles = new Vector3(90f, 0, 0);
            Invoke("ResetPlayer", 3f);
            // If the linked spots drop1 and drop2 were already filled, this placement is the last:
            // it hides the plate and schedules EndTask, which fires at three seconds alongside
            // ResetPlayer.
            if (drop1.dropped && drop2.dropped)
            {
                GameObject.Find("PlateBBQ").SetActive(false);
                Invoke("EndTask", 3f);
            }
        }
    }

    void ResetPlayer()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
    void EndTask()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
