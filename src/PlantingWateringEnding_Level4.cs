/*
 * When the animator state this sits on is exited, it reports completion to Level4_Seeds if
 * present, otherwise to Level4_Watering.
 */
using UnityEngine;

public class PlantingWateringEnding_Level4 : StateMachineBehaviour
{
    
     override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FindObjectOfType<Level4_Seeds>())
            FindObjectOfType<Level4_Seeds>().Seedingdone();

        else if (FindObjectOfType<Level4_Watering>())
            FindObjectOfType<Level4_Watering>().WateringDone();
    }
}
