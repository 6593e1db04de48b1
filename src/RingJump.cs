/*
 * Makes the dog jump as it passes through ring triggers. This happens only after PetShowTask has
 * set reached, and only for entering objects whose name contains "Dog". A ring whose name contains
 * "End" also ends the task 1.5 seconds later. EndTask stops the dog's NavMeshAgent, clears its run
 * and walk animations, frees the player and reports completion.
 */
using UnityEngine;

public class RingJump : MonoBehaviour
{
    public GameObject Dog;
    public PetShowTask pet;
    private void OnTriggerEnter(Collider other)
    {
        if (pet.reached && other.gameObject.name.Contains("Dog"))
        {
            Dog.GetComponent<Animator>().SetTrigger("dogJump");
            // Every ring triggers a jump, but only the End ring schedules completion.
            if (this.gameObject.name.Contains("End"))
            {
                Invoke("EndTask", 1.5f);
            }
        }

    }

    void EndTask()
    {
        Dog.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
        Dog.GetComponent<Animator>().SetBool("dogRun", false);
        Dog.GetComponent<Animator>().SetBool("dogWalk", false);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
