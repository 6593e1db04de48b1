/*
 * Plays a timed donation cutscene as a chain of Invoke calls, each step scheduling the next.
 * change_scene runs first, then next_scene after 1 s, stop_nav after 2 s more, and end after 1 s
 * more. end shows two end particles and completes the quest task. The SmoothFollow target moves
 * from view1 to view2, and the boys walk toward target until their agents are switched off.
 */
using UnityEngine;

public class HANDLING_DONATION_VIEW : MonoBehaviour {

    public Transform view1, view2, target;
    public GameObject man1;
    public GameObject donationview_obj;
    public GameObject[] boys;
    public GameObject[] endparticles;

    void end()
    {
        // Needs at least two entries in endparticles.
        endparticles[0].SetActive(true);
        endparticles[1].SetActive(true);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
    public void stop_nav()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false,string.Empty,3f);
        foreach (GameObject boy in boys)
        {
            boy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            boy.GetComponent<Animator>().SetFloat("motion", 0);
        }
        Invoke("end", 1f);
    }

    public void next_scene()
    {
        FindObjectOfType<SmoothFollow>().target = view2;
        GameObject jumpIndicator = GameObject.Find("Jump Indicator");
        // change_scene has already deactivated this object, and GameObject.Find skips inactive
        // objects, so the lookup can return null here.
        if (jumpIndicator != null)
            jumpIndicator.SetActive(false);

        foreach (GameObject boy in boys)
        {
            boy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            boy.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(target.position);
            boy.GetComponent<Animator>().SetFloat("motion", 2);
        }

        // Gives the boys two seconds of walking before stop_nav freezes them.
        Invoke("stop_nav", 2f);
    }

    public void change_scene()
    {

        GameObject.FindWithTag("Player").transform.position = new Vector3(0f, 0f, 0f);
        man1.SetActive(false);
        GameObject.Find("Jump Indicator").SetActive(false);
        FindObjectOfType<SmoothFollow>().target = view1;
        donationview_obj.SetActive(true);
        Invoke("next_scene", 1f);
    }

}
