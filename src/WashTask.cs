/*
 * Runs a washing-machine task. Without clothes it shows a hint. With clothes it plays the washing
 * feedback and advances the objective and quest after 3 seconds.
 */
using UnityEngine;

public class WashTask : MonoBehaviour {

    public bool hasCloths;
	public bool Washing;

	bool show;

    public void Wash()
    {
        // The show flag limits the hint to once per 3-second window, until HideShow clears it.
        if (!hasCloths && !show )
        {
			SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"place Cloths in side Machine",3f);
			show = true;
			Invoke ("HideShow",3f);
        }

        if (!Washing && hasCloths)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
			GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetTrigger ("cooking");
			// Washing is never cleared in this class, so the task can run only once.
			Washing = true;
            Invoke("EndTask", 3f);


        }
	
	}

	void HideShow(){
		show = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"place meat on bbq grill",3f);
	}

    void EndTask()
    {
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
