/*
 * StartBehavior calls TvTask.SwitchOnOrOff and stops the looped sound. It disables its own box
 * collider so it cannot be used again, hides the use button, moves the baby to a fixed local
 * position, starts its toSleeping animation and advances the objective.
 */
using UnityEngine;

public class GetKidToSleepTask : MonoBehaviour
{
    public GameObject baby;
	// Use this for initialization
	void Start ()
	{
	

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

    public void StartBehavior()
    {
        FindObjectOfType<TvTask>().SwitchOnOrOff();
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        gameObject.GetComponent<BoxCollider>().enabled = false;
        
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        baby.transform.localPosition = new Vector3(207.71f, 0.052f, 26.327f);
        baby.GetComponent<Animator>().SetBool("toSleeping", true);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
