using UnityEngine;

/// <summary>
/// Road-crossing task. The use button at the start trigger sets the old man walking along path,
/// with the player held beside him; at the far side he thanks the player and the task completes.
/// </summary>
public class HelpOldMan : MonoBehaviour
{
    public Transform oldMan;
    public Transform[] path;
    // The player's place beside the old man, in his facing.
    public Vector3 playerOffset = new Vector3(0.6f, 0, 0);
    public float speed = 1f;

    bool crossing;
    int index;
    Transform player;

    public void StartCrossing()
    {
        player = GameObject.FindWithTag("Player").transform;
        player.GetComponent<PlayerController>().isBusy = true;
        player.GetComponent<Animator>().SetFloat("motion", 1);
        oldMan.GetComponent<Animator>().SetBool("Walk", true);
        crossing = true;
    }

    void Update()
    {
        if (crossing)
        {
            Vector3 to = path[index].position - oldMan.position;
            to.y = 0;
            if (to.sqrMagnitude > 0.0001f)
                oldMan.rotation = Quaternion.LookRotation(to);
            // speed is in units per second; a point counts as reached within about 0.1.
            oldMan.position = Vector3.MoveTowards(oldMan.position, path[index].position, speed * Time.deltaTime);
            player.position = oldMan.position + oldMan.rotation * playerOffset;
            player.rotation = oldMan.rotation;

            if ((oldMan.position - path[index].position).sqrMagnitude < 0.01f)
            {
                index++;
                if (index >= path.Length)
                {
                    crossing = false;
                    oldMan.GetComponent<Animator>().SetBool("Walk", false);
                    player.GetComponent<Animator>().SetFloat("motion", 0);
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, Dialogues.leve9String2, 3f);
                    Invoke("EndTask", 3f);
                }
            }
        }
    }

    void EndTask()
    {
        player.GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
