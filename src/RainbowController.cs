using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the timed rainbow puzzle: colour bands are dragged between slots until every slot holds
/// its own colour, which wins; running out of time or pressing Back loses.
/// </summary>
public class RainbowController : MonoBehaviour
{
    public GameObject cg;
    public CanvasGroup canvasGroup;
    /// <summary>
    /// The band now in each slot: rainbow[i] sits in rainbowSlots[i] (RainbowSlot swaps them).
    /// </summary>
    public RectTransform[] rainbow;
    public RectTransform[] rainbowSlots;

    private bool callOnce = true;
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("MenuBar"))
        {
            Transform MenuBar = GameObject.FindGameObjectWithTag("MenuBar").transform;
            MenuBar.GetChild(0).gameObject.SetActive(false);
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().alpha = 0;
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().interactable = false;
        }

        References.Instance.populationManager.SetActive(false);
        References.Instance.itsManager.SetActive(false);
        // The timer and UI appear after 6 s, as in the bird-house game.
        Invoke("Delay", 6f);
    }

    void Delay()
    {
        cg.SetActive(true);
        GetComponent<Timer>().startTimer(50);

        if (References.Instance && References.Instance.mainCam)
            References.Instance.mainCam.GetComponent<Camera>().enabled = false;
    }

    /// <summary>
    /// Called after each drop: wins when every slot holds the band whose colour belongs there.
    /// </summary>
    public void CheckCompletion()
    {
        for (int i = 0; i < rainbow.Length; i++)
        {
            if (rainbow[i].GetComponent<RainbowDragHandler>().objectNumber != i)
                return;
        }

        // Reports the win at once and stops the timer so it cannot also report a loss.
        StartCoroutine(WinLose(true, 0f));
        GetComponent<Timer>().stop = true;
    }

    IEnumerator WinLose(bool win, float time = 2)
    {
        yield return new WaitForSeconds(time);
        // One-shot, so a late timeout or back press after a win is ignored.
        if (callOnce)
        {
            callOnce = false;

            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;

            if (win)
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            else
                FindObjectOfType<QuestSystem>().TaskComplete(false);

            if (References.Instance != null)
                References.Instance.mainCam.GetComponent<Camera>().enabled = true;
        }
    }

    /// <summary>
    /// Back button and timeout: ends the task at once as a loss.
    /// </summary>
    public void OnBackBtnClick()
    {
        StartCoroutine(WinLose(false, 0f));
    }
}
