/*
 * Runs a power-cut level. Start opens every DoorMesh except the one named "ElectricBoard" and
 * turns on darkness 1.5 seconds later. OnBoardOpened poses the player at pos with the right hand
 * aimed at handle and opens the door. After two chained one-second delays, it removes the darkness
 * and shows the puzzle, whose outcome is reported through EndTaskWon or EndTaskLost.
 */
using UnityEngine;

public class Level15_Electricity : MonoBehaviour
{
    public GameObject Puzzle;

    public Transform pos, handle;
    public GameObject darkness;
    public DoorOpener door;

    CharacterIK ikChar;
    // Use this for initialization
    void Start()
    {
        DoorMesh[] doors = FindObjectsOfType<DoorMesh>();

        foreach (DoorMesh item in doors)
        {
            if (item.Name != "ElectricBoard")
            {
                item.isDoorOpen = true;
            }
        }
        Invoke("Loadsheding", 1.5f);
    }

    void Loadsheding()
    {
        darkness.SetActive(true);
    }

    public void OnBoardOpened()
    {
        // The player stays busy from here until either end method frees them.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").transform.position = pos.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = pos.localEulerAngles;
        ikChar = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterIK>();
        ikChar.Hand_Target_R = handle;
        ikChar.LevelNo = 3;
        ikChar.weight = 0.5f;
        ikChar.isActiveIK = true;
        door.Open();

        Invoke("StartGame", 1);
    }

    void StartGame()
    {
        // IK is on for one second, then Game follows one second later.
        ikChar.isActiveIK = false;
        Invoke("Game", 1);
    }
    void Game()
    {
        darkness.SetActive(false);
        Puzzle.SetActive(true);
    }

    public void EndTaskWon()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

    public void EndTaskLost()
    {
        // A loss brings the darkness back before the task is reported as failed.
        darkness.SetActive(true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }
}
