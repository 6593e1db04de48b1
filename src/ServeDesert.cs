/*
 * Serves the dessert course. DesertServed shows the three food objects, freezes the player and
 * reads cookedStatus from MakeFoodTask. A status of 0 counts as a win, -1 as undercooked and any
 * other nonzero value as overcooked. After two seconds EndTaskWon or EndTaskLost shows a final
 * line, frees the player and passes the result to QuestSystem.TaskComplete. One second after that,
 * DeleteDialog hides the box.
 */
using UnityEngine;

public class ServeDesert : MonoBehaviour
{
    public GameObject food1, food2, food3;
    public void DesertServed()
    {
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        food1.SetActive(true);
        food2.SetActive(true);
        food3.SetActive(true);
        // For example, a cookedStatus of 1 skips the -1 test and gets the overcooked message, then
        // the lost ending.
        if(FindObjectOfType<MakeFoodTask>().cookedStatus != 0)
        {
            if (FindObjectOfType<MakeFoodTask>().cookedStatus == -1)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "It's undercooked!..  We won't eat it..  >:( ", 3);
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "It's overcooked!..  We won't eat it..  >:( ", 3);
            }
            Invoke("EndTaskLost", 2f);
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Yumm...  :D ", 3);
            Invoke("EndTaskWon", 2);
        }
    }
    void EndTaskWon()
    {
        // Invoke runs DeleteDialog after this method returns, so it hides the box shown on the
        // next line one second later.
        Invoke("DeleteDialog", 1f);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Yumm...  :D ", 3);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
    void EndTaskLost()
    {
        Invoke("DeleteDialog", 1f);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Ewww!!..  We won't eat it..  >:( ", 3);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete(false);
    }

    /// <summary>
    /// Passing false with empty text closes the dialog box opened by the end methods.
    /// </summary>
    void DeleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, 3);
    }
}
