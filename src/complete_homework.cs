using UnityEngine;

public class complete_homework : MonoBehaviour {

    /// <summary>
    /// Static flag; Update acts on it once and clears it.
    /// </summary>
    public static bool task_done;
	// Use this for initialization
	void Start () {
        task_done = false;
    }
	
	// Update is called once per frame
	void Update () {
        if(task_done)
        {
            Debug.Log("destroy command");
            Destroy(GameObject.Find("outdoor_game(Clone)"));
            task_done = false;
            // Find only returns active objects, so this throws if the indicator is already hidden.
            GameObject.Find("Jump Indicator").SetActive(false);
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
    }
}
