using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AntInfestation : MonoBehaviour {

    int killCount;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Needs the player to be holding an object whose name contains "BugKillerSpray"; otherwise it
    /// shows a hint for 3 seconds and nothing is counted.
    /// </summary>
    public void KillAnts(GameObject ants)
    {
        if (!GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp 
            || !GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.name.Contains("BugKillerSpray")){
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Find the bug spray first.", 3);
            StartCoroutine(SingletonForScripts<TutorialManager>.Instance.HideDialogueBox(3f));
            return; }
        // Child index 3 must be the particle system; recolouring it marks this ant group as
        // sprayed before it is removed, so spraying it again counts nothing.
        if (ants.transform.GetChild(3).gameObject.GetComponent<ParticleSystem>().startColor == Color.red) return;
        ants.transform.GetChild(3).gameObject.GetComponent<ParticleSystem>().startColor = Color.red;
        StartCoroutine(destroyObject(ants, 2f));
        // Counted at spray time, not at destroy time, so the third spray completes the task about
        // 2 seconds before that group disappears.
        killCount++;
        // Task Completed
        if(killCount >= 3)
        {
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }

    /// <summary>
    /// Each destroyed group also advances the objective, so three groups advance it three times.
    /// </summary>
    IEnumerator destroyObject(GameObject gObject, float time)
    {
        yield return new WaitForSeconds(time);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        Destroy(gObject);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }

}
