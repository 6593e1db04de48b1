using UnityEngine;

/// <summary>
/// Party decorating task, run like CleanRoom: the items (cake and its place, the candle pack, the
/// balloons and their place, the shop counter, the gift...) light up one at a time in array order,
/// and each pick, drop or use moves on with NextToy. The shop counter's use plays the purchase
/// dialogue; the gift's drop on GiftPosition, which is not one of the toys and stays open,
/// completes the task (DropTask).
/// </summary>
public class DecorateRoom : MonoBehaviour
{
    public GameObject[] toys;
    // Lit by the candle pack's use (MenuItemInteraction).
    public GameObject[] cakeCandles;
    public string[] dialogues = { Dialogues.donation_string2, "Here You Go Sir" };
    public float dialogueTime = 3f;

    int i;
    int line;

    void Start()
    {
        NextToy();
    }

    /// <summary>
    /// Turns off toys[i - 1] and lights toys[i]; past the last toy it only turns off the last one.
    /// </summary>
    public void NextToy()
    {
        if (i - 1 >= 0)
        {
            toys[i - 1].GetComponent<BoxCollider>().enabled = false;
            if (toys[i - 1].transform.Find("glow"))
                toys[i - 1].transform.Find("glow").gameObject.SetActive(false);
        }
        if (i >= toys.Length)
            return;

        toys[i].GetComponent<BoxCollider>().enabled = true;
        if (toys[i].transform.Find("glow"))
            toys[i].transform.Find("glow").gameObject.SetActive(true);
        if (GameObject.Find("DirectionalCricle"))
        {
            GameObject.Find("DirectionalCricle")
                .GetComponent<DirectionalArrowController>().AssignTarget(toys[i].transform);
        }
        i++;
    }

    /// <summary>
    /// The shop counter's use: the lines play one after another with the player held still, then
    /// the next item lights up.
    /// </summary>
    public void StartDialogues()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        line = 0;
        NextDialogue();
    }

    void NextDialogue()
    {
        if (line < dialogues.Length)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, dialogues[line], dialogueTime);
            line++;
            // A second's gap, so the bubble's own hide timer runs out before the next line shows.
            Invoke("NextDialogue", dialogueTime + 1f);
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, dialogueTime);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            NextToy();
        }
    }
}
