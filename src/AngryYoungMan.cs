/*
 * Handles the player entering this trigger: it shows an angry dialog, hides it two seconds later
 * through deleteDialog, unlocks the linked piano by setting askedGrandpa and advances the
 * objective on the first entry only.
 */
using UnityEngine;

public class AngryYoungMan : MonoBehaviour
{

    bool show;
    bool objective;

    public PlaySequence piano;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !show)
        {
            show = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "I'm very angry...!!!  >:( ", 3.0f);
            Invoke("deleteDialog", 2);
            piano.askedGrandpa = true;
            // objective is never cleared, so NextObjective runs once per instance, while the
            // dialog can show again once deleteDialog has reset show.
            if (!objective)
            {
                objective = true;
                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            }
        }
    }
    public void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "I'm very angry...!!!  >:( ", 3.0f);
        show = false;
    }
}
