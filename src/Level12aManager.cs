/*
 * Runs the book level, where Mom must be coaxed outside. Timers using Random.Range(8, 12), which
 * gives whole seconds 8 to 11, alternate AwakeMom and SleepMom and keep isSleeping current until
 * the book is picked, which stops the cycle. Taking the book while she is awake, asking her before
 * the book is taken, or asking while holding it unhidden all lead to OnEndFail. Asking after
 * bookHidden is true leads to OnEndWin. Each outcome shows a line, hides it after two seconds and
 * reports to the QuestSystem after four.
 */
using UnityEngine;

public class Level12aManager : MonoBehaviour {
    public GameObject bookInHand;
    public GameObject book;
    public Animator Mom;
    bool bookPicked;
    public bool bookHidden;
    bool isSleeping;

    // Use this for initialization
    void Start ()
    {
        Mom.SetTrigger("Sleep");
        isSleeping = true;
        bookPicked = false;
        Invoke("AwakeMom", Random.Range(8, 12));
        Invoke("TargetAssign", 9);
    }

    void TargetAssign()
    {
    }

    void AwakeMom()
    {
        if (!bookPicked)
        {
            Mom.SetTrigger("Sleep");
            isSleeping = false;
            Invoke("SleepMom", Random.Range(8, 12));
        }
    }
    void SleepMom()
    {
        if (!bookPicked)
        {
            // When she falls asleep again, the book moves from her hand back to its own object.
            bookInHand.SetActive(false);
            book.SetActive(true);
            Mom.SetTrigger("Sleep");
            isSleeping = true;
            Invoke("AwakeMom", Random.Range(8, 12));
        }
    }
    public void OnBookPicked()
    {
        bookPicked = true;
        // Picking the book while she sleeps only sets bookPicked; the outcome then waits for
        // OnMomInteraction.
        if (!isSleeping)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey, where are you taking my book? ", 3);
            Mom.tag = "Untagged";
            Invoke("deleteDialog",2);
            Invoke("OnEndFail", 4);
        }
    }
    public void OnMomInteraction()
    {
        // Holding the book unhidden skips the greeting and goes straight to the fail line.
        if (bookPicked && !bookHidden)
        {
            ChangeDialog();
            return;
        }
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey Mom, let's go out and play...", 3);
        Mom.tag = "Untagged";
        FindObjectOfType < PlayerController>().isBusy = true;
        // The reply waits two seconds so the greeting shows first; ChangeDialog then decides from
        // the book state at that moment.
        Invoke("ChangeDialog", 2);
    }
    void ChangeDialog()
    {
        if (!bookPicked)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Oh no, I have to finish reading this book. ", 3);
            Invoke("deleteDialog", 2);
            Invoke("OnEndFail",4);
        }
        else if (bookPicked && !bookHidden)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey, where are you taking my book? ", 3);
            Invoke("deleteDialog", 2);
            Invoke("OnEndFail", 4);
        }
        else if(bookHidden)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Oh alright, Let's go... ", 3);
            Invoke("deleteDialog", 2);
            Invoke("OnEndWin",4);
        }
    }
    void deleteDialog()
    {
        // Also clears the busy flag set in OnMomInteraction.
        FindObjectOfType<PlayerController>().isBusy = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, " ", 3);
    }
    void OnEndWin()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
    void OnEndFail()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(false);
        // A failure also advances the objective, which OnEndWin does not do.
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
