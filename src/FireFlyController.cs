using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Timed firefly-catching game: each caught fly flies to capturedFlyTarget and is counted there, 10
/// flies win, and running out of time or pressing Back loses.
/// </summary>
public class FireFlyController : MonoBehaviour
{
    public GameObject cg;
    public CanvasGroup canvasGroup;
    public Text fireFlyCounterText;
    public int fireFlyCaptured;
    /// <summary>
    /// Where a caught fly's copy flies to before it is counted (FireFlyMover.InitCapturedFly).
    /// </summary>
    public Transform capturedFlyTarget;

    private bool callOnce = true;
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("MenuBar"))
        {
            Transform MenuBar = GameObject.FindGameObjectWithTag("MenuBar").transform;
            MenuBar.GetChild(0).gameObject.SetActive(false);
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().alpha = 0;
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().interactable = false;

            References.Instance.populationManager.SetActive(false);
        }

        // The game UI and the 60 s timer appear after 6 s, like the other mini-games.
        Invoke("Delay", 6f);
    }

    void Delay()
    {
        cg.SetActive(true);
        GetComponent<Timer>().startTimer(60);

        if (References.Instance != null)
            References.Instance.mainCam.GetComponent<Camera>().enabled = false;
    }

    /// <summary>
    /// Called by a caught fly's copy when it reaches capturedFlyTarget.
    /// </summary>
    public void CaptureFireFly()
    {
        fireFlyCaptured++;
        fireFlyCounterText.text = string.Format("FireFly Captured: {0}/10", fireFlyCaptured);

        // The timer stops at once so it cannot also report a loss; the win is reported after 2 s.
        if (fireFlyCaptured >= 10)
        {
            StartCoroutine(WinLose(true));
            GetComponent<Timer>().stop = true;
        }
    }

    IEnumerator WinLose(bool win, float time = 2f)
    {
        yield return new WaitForSeconds(time);
        // Reports once, so a back press or timeout after the win is ignored.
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
