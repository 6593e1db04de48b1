/*
 * One second after start, hides the level targets, gameplay UI and mission writer, and sets the
 * CharacterIK level to 3 with the left hand on cake_pos. IK is released one second later, and
 * three seconds after that the quest task completes.
 */
using UnityEngine;

public class cut_cake : MonoBehaviour {

    CharacterIK characterIK;
    GameObject Player;

    public Transform cake_pos;


    // Use this for initialization
    void Start () {
        characterIK = GetComponent<CharacterIK>();
        characterIK.LevelNo = 0;
        Invoke("disable", 1f);
        Invoke("cutcake", 1f);
    }
	
	// Update is called once per frame
	void Update () {
	}

    void cutcake()
    {
        characterIK.LevelNo = 3;
        characterIK.Hand_Target_L = cake_pos;
        characterIK.isActiveIK = true;
        Invoke("deactive",1f);
    }

    public void deactive()
    {
        characterIK.isActiveIK = false;
        Invoke("endTask", 3f);
    }


    void disable()
    {
        FindObjectOfType<LevelTargets>().DisableTarget();
        GameObject.Find("GamePlayUI").SetActive(false);
        GameObject.Find("MissionTypeWriter(Clone)").SetActive(false);
    }
    void endTask()
    {
        FindObjectOfType<QuestSystem>().TaskComplete();
    }



}
