/*
 * Runs the car-washing step. CleanCar checks what the player holds and, if nothing is held,
 * prompts for the sponge and hides the prompt after three seconds. With a sponge it locks and
 * positions the player, plays the wash animation and turns on the sponge's first child. Six
 * seconds later CompleteTask turns that child off, unlocks the player, swaps the car to
 * CleanMaterial and completes the quest.
 */
using UnityEngine;

public class CleanCarTask : MonoBehaviour
{

    public GameObject Car;
    public Material CleanMaterial;
    public bool isCleanNow, isSpongeInHand;
    public Transform finalposition;

    public void CleanCar()
    {
        if (GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp == null)
        {
			SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Use Sponge to clean",3);
			Invoke("Hide", 3f);
            return;
        }
        // isCleanNow stays true after the first wash, so later calls with the sponge do nothing;
        // holding any other item also does nothing and shows no prompt.
        if (!isCleanNow && GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.name.Contains("Sponge"))
        {
            isCleanNow = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("carwash");
            GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            Invoke("CompleteTask", 6f);
        
        }
    }

	void Hide()
	{
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Use Sponge to clean",3);
	}
	public void CompleteTask()
    {
        // Reads the held item again, so the sponge must still be held when the six seconds end.
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Car.GetComponent<MeshRenderer>().material = CleanMaterial;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
