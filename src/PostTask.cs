/*
 * Handles pasting posters on a set of posts. PastePoster hides the use button, disables this
 * post's collider and plays the stick animation. It also parents a copy of the poster to the
 * player's right hand, snaps the player to finalposition and advances the objective. drop1 and
 * drop2 point to the other posts, and when both already have posted set the task ends three
 * seconds later. ResetPoster moves the held copy onto this post, with a placement chosen by the
 * post's object name.
 */
using UnityEngine;

public class PostTask : MonoBehaviour
{
    public bool posted;
    public GameObject poster;
    public PostTask drop1, drop2;
    private GameObject posterCopy;
    public Transform finalposition;
    public void PastePoster()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        // Only drop1 and drop2 are tested below, so this flag matters when one of the other posts
        // is pasted afterwards.
        posted = true;
        this.GetComponent<BoxCollider>().enabled = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("StickPoster");
        posterCopy = Instantiate(poster);
        posterCopy.transform.parent = GameObject.FindGameObjectWithTag("Player").GetComponent<HandPosition>().RightHand.transform;
        // The zero local position and 110-degree yaw are relative to the right-hand transform the
        // copy was just parented to.
        posterCopy.transform.localPosition = new Vector3(0, 0, 0);
        posterCopy.transform.localEulerAngles = new Vector3(0, 110, 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").transform.position = finalposition.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;

        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

        // Whichever of the three posts is pasted last finds the other two flagged and ends the
        // task.
        if (drop1.posted && drop2.posted)
        {
            Destroy(poster);
            Invoke("EndTask", 3);
        }
    }
    public void ResetPoster()
    {
        // posterCopy is set only by PastePoster, so that must run on this post first.
        posterCopy.transform.parent = this.gameObject.transform;
        // Each named post gets its own offset and angles; any other name falls to the last branch,
        // for example a third post gets (-0.3, 0, 0.9).
        if (this.gameObject.name == "Post1")
        {
            posterCopy.transform.localPosition = new Vector3(-0.07f, 0, 0);
            posterCopy.transform.localEulerAngles = new Vector3(90, 90, 0);
        }

        else if (this.gameObject.name == "Post2")
        {
            posterCopy.transform.localPosition = new Vector3(-1, 0, 0);
            posterCopy.transform.localEulerAngles = new Vector3(90, 0, 0);
        }
        else
        {
            posterCopy.transform.localPosition = new Vector3(-0.3f, 0, 0.9f);
            posterCopy.transform.localEulerAngles = new Vector3(90, 0, 0);
        }
    }

    void EndTask()
    {
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
