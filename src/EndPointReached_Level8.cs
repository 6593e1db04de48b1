/*
 * Shared end-point trigger whose effect depends on which level manager is in the scene. On Player
 * contact it turns off its own BoxCollider so it fires once. It then runs only the first matching
 * branch of a fixed chain of checks, so the order of the checks decides which level's code runs if
 * several managers are present. A separate check lets an object named player_car finish the
 * Level16 parking task.
 */
using UnityEngine;

public class EndPointReached_Level8 : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GetComponent<BoxCollider>().enabled = false;

            if (FindObjectOfType<level8_Jogging>())
                FindObjectOfType<level8_Jogging>().EndTask(gameObject.name);
            else if (FindObjectOfType<Level3_FixAntenna>())
            {
                FindObjectOfType<Level3_FixAntenna>().PlayerReached();
                Destroy(gameObject);
            }
            else if (FindObjectOfType<Level9_Robbery>())
                FindObjectOfType<Level9_Robbery>().StartRobbery();
            else if (gameObject.name == "Level10_Glass")
            {
                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                Destroy(gameObject);
            }
            else if (FindObjectOfType<level10_Police>())
            {
                FindObjectOfType<level10_Police>().PlayerReached();
                GetComponent<BoxCollider>().enabled = false;
            }
            else if (gameObject.name == "PoliceStation")
                Destroy(gameObject);
            else if (gameObject.name == "police_man")
            {
                // Starts the closing police-station conversation in Level10_TheifCaught.
                FindObjectOfType<Level10_TheifCaught>().PoliceStationReached();

            }
            else if (FindObjectOfType<Level5_ParkCleanStory>())
            {
                FindObjectOfType<Level5_ParkCleanStory>().End();
                Destroy(gameObject);
            }
            else if (transform.parent.name.Contains("Level14_ReachGym"))
            {
                // Passes this trigger's transform to the player's CopyTransform and marks the
                // player busy. End, which runs right after, clears busy and completes the task.
                GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(transform);
                FindObjectOfType<PlayerController>().isBusy = true;
                End();
                Destroy(gameObject);
            }
            else if (FindObjectOfType<Level16_Parking>())
            {

                FindObjectOfType<Level16_Parking>().OnPlayerReached();
                Destroy(gameObject);
            }
        }

        // This check runs separately from the Player tag check above.
        if (other.name == "player_car")
        {
            if (FindObjectOfType<Level16_Parking>())
            {
                FindObjectOfType<Level16_Parking>().EndTask();
                Destroy(gameObject);
            }
        }
    }

    void End()
    {
        // Gives control back to the player and reports the current quest task as done.
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
