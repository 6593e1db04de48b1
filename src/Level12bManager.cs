/*
 * Runs the TV level, where the player either talks to Dad or knocks the antenna. The first antenna
 * hit turns the TV off, disables the antenna's box colliders, plays its animator and makes Dad
 * freak out, and antennaDropped records that this has happened. Talking to Dad shows a greeting,
 * and two seconds later ChangeDialog answers according to antennaDropped. The level ends through
 * the QuestSystem only after the antenna has fallen.
 */
using UnityEngine;

public class Level12bManager : MonoBehaviour
{
    public Animator Antenna;
    public GameObject TV;
    bool antennaDropped;
    public Animator Dad;


    // Use this for initialization
    void Start()
    {
        Dad.SetTrigger("Clap");
    }

    public void OnAntennaHit(string name)
    {
        // The use button is hidden for either kind of hit.
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        // The passed name decides the branch; any name not containing "DAD" is treated as an
        // antenna hit.
        if (name.Contains("DAD"))
        {
            FindObjectOfType<PlayerController>().isBusy = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey Dad, let's go out and play...", 3);
            // Dad is untagged while the conversation runs, and he gets the "UseItem" tag again if
            // he refuses.
            Dad.tag = "Untagged";
            Invoke("ChangeDialog", 2);


           
        }
        else if (!antennaDropped)
        {
            FindObjectOfType<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            // The player plays the "cooking" animation and is freed two seconds later by
            // ResetPlayer.
            Invoke("ResetPlayer", 2);
            TV.SetActive(false);
            antennaDropped = true;
            // All box colliders are turned off and the tag is cleared, so the fallen antenna no
            // longer takes hits; antennaDropped also blocks a repeat.
            BoxCollider[] cols = Antenna.gameObject.GetComponents<BoxCollider>();
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = false;
            }
            // The animator is enabled only now, which starts the antenna's animation.
            Antenna.enabled = true;
            Antenna.gameObject.tag = "Untagged";
            Dad.SetTrigger("Clap");
            Dad.SetTrigger("Freakout");
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }


    }
    void ResetPlayer()
    {
        FindObjectOfType<PlayerController>().isBusy = false;
    }
    void ChangeDialog()
    {
        // Before the antenna falls Dad refuses, the player is freed and Dad can be asked again;
        // afterwards he agrees and the level ends 4 s later.
        if (!antennaDropped)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not now! Can't you see I'm watching TV. ", 3);
            Invoke("deleteDialog", 2);
            FindObjectOfType<PlayerController>().isBusy = false;
            Dad.tag = "UseItem";
            Dad.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            Dad.SetTrigger("Freakout");
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Alright, let's go...", 3);
            Invoke("deleteDialog", 2);
            Invoke("OnEnd", 4);
            Dad.SetTrigger("Stand");
        }
    }
    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Not now! Can't you see I'm watching TV. ", 3);
    }
    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
