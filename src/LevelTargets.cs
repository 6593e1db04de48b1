/*
 * Guides the player through an ordered list of targets by pointing the scene's
 * DirectionalArrowController at each one in turn. It can hide or show the arrow while a task runs.
 * Any object can reach it through the static Instance, which the latest Awake sets.
 */
using UnityEngine;

public class LevelTargets : MonoBehaviour 
{
    public Transform[] targets;
    
    private int _index = 0;
	private GameObject DirectionArrow;
	private static LevelTargets instance;

	public static LevelTargets Instance
    {
        get
        {
			return instance;
        }
    }

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// The 2-second delay gives other scripts time to give the arrow its own target first.
		// InvokeStart assigns the first target only if the arrow still has none.
		Invoke ("InvokeStart", 2f);
		if (FindObjectOfType<DirectionalArrowController>())
			DirectionArrow  = FindObjectOfType<DirectionalArrowController>().gameObject;
		// DirectionArrow is found before this call, so the arrow starts hidden until EnableTarget
		// is called.
		DisableTarget ();
		if (Constants.selectedLevel == 3)
			SingletonForScripts<References>.Instance.RideBicycle.SetActive (false);
	}

	void InvokeStart()
	{
		Debug.Log ("Before 1!! " + FindObjectOfType<DirectionalArrowController> ());
			if(FindObjectOfType<DirectionalArrowController>())
			{
				Debug.Log ("Before 2!!");
				if(!FindObjectOfType<DirectionalArrowController>().target)
				{
			AssignTarget();
			}
		}   
	}

	public void AssignTarget()
    {
		Debug.Log ("Before return!!");
        // Once all targets are used, further calls do nothing. With 3 targets, calls 1 to 3 assign
        // indices 0, 1 and 2, and the 4th call returns.
        if(_index > targets.Length-1)
        {
            return;
        }
		Debug.Log ("INSIDE ASSIGN!!");
		if (FindObjectOfType<DirectionalArrowController> ())
		    FindObjectOfType<DirectionalArrowController> ().target = targets [_index];
        // The index advances even when no arrow exists, so that target is skipped.
        _index++;

    }

	public void DisableTarget(){
		if(DirectionArrow)
			DirectionArrow.SetActive (false);
	}

	public void EnableTarget(){
		if (DirectionArrow)
		{
			// The arrow stays hidden while any cut_cake object is in the scene.
			if(FindObjectOfType<cut_cake>())
			{
				DirectionArrow.SetActive (false);
			}
			else
			{
			DirectionArrow.SetActive (true);
			}
		}
	}

	/// <summary>
	/// The arrow is shown again when this component is disabled.
	/// </summary>
	void OnDisable(){
		if(DirectionArrow)
			DirectionArrow.SetActive (true);
	}

}
