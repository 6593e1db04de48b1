/*
 * Runs the BBQ step. DropTask first sets HaveMeat, enables tc and shows the use button. When BBQ
 * runs with meat and has not cooked yet, it plays the sound if enabled, shows smoke, moves the
 * player to finalposition and plays the cooking animation. Three seconds later, initPart2 frees
 * the player, disables this object's box collider, shows BBQPlate and sets meatDropped to 0.
 * Without meat, BBQ shows a hint for three seconds, and show blocks overlapping hints.
 */
using UnityEngine;

public class FindPetFood : MonoBehaviour
{
    public bool HaveMeat;
    public bool dobbq;
    public Transform finalposition;
    public GameObject smoke;
    public Collider tc;
    private bool show;
    public GameObject BBQPlate;
    public GameObject meat;
    /// <summary>
    /// Stays at -1 until initPart2 sets it to 0, which marks that the plate stage has begun.
    /// </summary>
    public int meatDropped = -1;
    public bool hasPlate;

    public void BBQ()
    {

        // Hidden on every call, including calls that only show the hint.
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        if (!dobbq && HaveMeat)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            smoke.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            dobbq = true;
            Invoke("initPart2", 3);
        }
        else if (!show)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "place meat on bbq grill", 3);
            show = true;
            Invoke("HideShow", 3);
        }

    }
    void initPart2()
    {
        meatDropped = 0;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        BBQPlate.SetActive(true);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
    }
    public void ShowUseButton()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
    }
    void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "place meat on bbq grill", 3);
    }
}
