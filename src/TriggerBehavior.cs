/*
 * When a collider whose name contains "Bg" leaves this trigger, the bird-house round is lost after
 * two seconds and the kite stops swinging and freezes, for whichever is present.
 */
using UnityEngine;

public class TriggerBehavior : MonoBehaviour
{
    void OnTriggerExit(Collider collider)
    {
        if (collider.name.Contains("Bg"))
        {
            Debug.Log("GAME OVER!");
            if (FindObjectOfType<BirdHouseController>())
                FindObjectOfType<BirdHouseController>().OnBackBtnClick(2f);
            if (FindObjectOfType<KiteBehavior>())
            {
                FindObjectOfType<KiteBehavior>().canRotate = false;
                FindObjectOfType<KiteBehavior>().GameOver();
            }
        }
    }
}
