/*
 * Runs a TV sequence in two phases. SwitchOff advances the objective, shows the TV image, and
 * disables the collider and use button. After 1.2 seconds TurnTvOff shows a 3-second dialog and
 * sends all three NPCs to the lounge. Update checks each frame until every NPC has reached it,
 * then advances the objective and drops "Gift_0".
 */
using UnityEngine;

public class TVTurnOn : MonoBehaviour
{
    public GameObject TVImage;

    public PresentsTaskNPC Dad;
    public PresentsTaskNPC Boy, Girl;
    public GameObject gift;
    private void Update()
    {

        if (Dad.reached && Boy.reached && Girl.reached)
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            FindObjectOfType<Level9Manager>().OnGiftDropped("Gift_0");
            // Disabling the component stops Update, so this completion step runs only once.
            this.enabled = false;
        }
    }
    public void SwitchOff()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        
        Invoke("TurnTvOff", 1.2f);
        TVImage.SetActive(true);
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
    }

    public void TurnTvOff()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true,
            "Hey everyone, There's a very interesting TV show playing.", 3);
        // deleteDialog hides the box after 3 seconds, matching the duration passed to DialogBox.
        Invoke("deleteDialog", 3f);
        Dad.WalkToTVLoudge();
        Boy.WalkToTVLoudge();
        Girl.WalkToTVLoudge();
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false,
            "Hey everyone, There's a very interesting TV show playing.", 3);
    }
}
