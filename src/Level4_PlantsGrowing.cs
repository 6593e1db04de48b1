/*
 * Plays a plant-growth sequence with the HUD and minimap hidden and the player at the origin. size
 * is a stage counter: -1 waits for 2 seconds, and 0 scales every plant up. Stages 1 and 2 show and
 * grow each plant's first and second child, and stage 3 schedules End. End restores the HUD and
 * minimap, moves the player to endPos and reports the task won.
 */
using UnityEngine;

public class Level4_PlantsGrowing : MonoBehaviour
{
    public Transform endPos;

    public Transform[] plants;

    GameObject hud;

    int size;
    // Use this for initialization
    void Start ()
    {
        // -1 keeps Update idle until StartScalling sets stage 0 after 2 seconds.
        size = -1;
        SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        hud = GameObject.Find("GamePlayUI");
        hud.SetActive(false);
        Invoke("HideTargets", 4.5f);
        Invoke("StartScalling", 2);
        GameObject.FindWithTag("Player").transform.position = Vector3.zero;
        GameObject.FindWithTag("Player").transform.localEulerAngles = Vector3.zero;
    }

    void StartScalling ()
    {
        size = 0;
    }

    // Update is called once per frame
    void Update ()
    {
	    //scale plant
        if (size > -1 && size < 4)
        {
            foreach (Transform plant in plants)
            {
                if (size == 0)
                {
                    // Grows 0.5 per frame, e.g. a plant starting at scale 0 needs 100 frames to
                    // reach 50.
                    if (plant.localScale.x < 50)
                    {
                        plant.localScale += new Vector3(0.5f, 0.5f, 0.5f);
                    }
                    else
                    {
                        // The stage advances as soon as one plant in the loop is at its limit.
                        // Plants later in the same pass are then handled under the next stage.
                        size++;
                    }
                }
                else if (size == 1)
                {
                    // Each child's renderer is switched on in one frame, and its growth starts in
                    // the next frame.
                    if (!plant.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled)
                    {
                        plant.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (plant.transform.GetChild(0).localScale.x < 0.003f)
                    {
                        // From 0, reaching 0.003 at 0.00001 per frame takes 300 frames. The second
                        // child's half step takes 600 frames.
                        plant.transform.GetChild(0).localScale += new Vector3(0.00001f, 0.00001f, 0.00001f);
                    }
                    else
                    {
                        size++;
                    }

                }
                else if (size == 2)
                {
                    if (!plant.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled)
                    {
                        plant.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }
                    else if (plant.transform.GetChild(1).localScale.x < 0.003f)
                    {
                        plant.transform.GetChild(1).localScale += new Vector3(0.000005f, 0.000005f, 0.000005f);
                    }
                    else
                    {
                        size++;
                    }

                }
                // This is a plain if rather than else-if, so a stage that reaches 3 in this pass
                // ends right away. Moving to 4 leaves the range that Update checks, so End is
                // scheduled once.
                if (size == 3)
                {
                    size++;
                    Invoke("End",2);
                    break;

                }
            }
        }
    }

    void HideTargets()
    {
        GetComponent<LevelTargets>().DisableTarget();
    }

    void End()
    {
        hud.SetActive(true);
        SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(endPos);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
