/*
 * Runs the grilling step. When meat is present and grilling hasn't started, BBQ plays the sound if
 * enabled, shows smoke, locks the player and snaps them to finalposition with the cooking
 * animation. EndTask follows three seconds later to advance the objective, complete the quest and
 * unlock the player.
 */
using UnityEngine;

public class BBQTask : MonoBehaviour
{

    public bool HaveMeat;
    public bool dobbq;
    public Transform finalposition;
	public GameObject smoke;
	public Collider tc;
	bool show;

	public void BBQ () {
		if (!dobbq && HaveMeat)
        {
            if (UserPrefs.isSound)
            {
				GetComponent<AudioSource>().Play();
            }
			smoke.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            dobbq = true;
            Invoke("EndTask", 3);
        }
		else if(!show){
			SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "place meat on bbq grill", 3);
			show = true;
			Invoke("HideShow", 3f);
		}
	}

	public void ShowUseButton()
	{
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
	}

	void HideShow()
	{
		show = false;
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "place meat on bbq grill", 3);
	}

	void EndTask()
    {
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
