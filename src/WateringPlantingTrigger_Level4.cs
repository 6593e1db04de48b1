/*
 * When an object whose name contains DAD_End enters, notifies Level4_Seeds and destroys this
 * trigger. If there is no Level4_Seeds, it notifies Level4_Watering and keeps the trigger.
 */
using UnityEngine;

public class WateringPlantingTrigger_Level4 : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("DAD_End"))
        {
            if(FindObjectOfType<Level4_Seeds>())
            {
                FindObjectOfType<Level4_Seeds>().DadReached();
                Destroy(this.gameObject);
            }
            else if(FindObjectOfType<Level4_Watering>())
            {
                FindObjectOfType<Level4_Watering>().DadReached();
            }
        }
    }
}
