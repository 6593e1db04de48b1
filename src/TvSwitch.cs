/*
 * Handles the TV switch. SwitchOff disables the switch's collider and hides the use button. 1.2
 * seconds later, TurnTvOff lets an attached Rigidbody fall under gravity, toggles the TV through
 * TvTask and starts ShoppingTask's second Dad movement.
 */
using UnityEngine;

public class TvSwitch : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SwitchOff()
    {
        Invoke("TurnTvOff", 1.2f);
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
    }
    public void TurnTvOff()
    {
        if (this.gameObject.GetComponent<Rigidbody>())
        {
            this.gameObject.GetComponent<Rigidbody>().useGravity = true;
        }
        FindObjectOfType<TvTask>().SwitchOnOrOff();
        // The coroutine is started on this TvSwitch, so it stops if this object is disabled or
        // destroyed before its two-second wait ends.
        StartCoroutine(FindObjectOfType<ShoppingTask>().StartSecondBehavior());
    }
}
