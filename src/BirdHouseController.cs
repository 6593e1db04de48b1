/*
 * Runs the bird-house round. Start hides the menu bar and two managers, and six seconds later
 * Delay shows the game UI, starts a 50-second timer on bird levels and turns off the main camera.
 * Slots call BirdHouseComplete once eight pieces are built, while the back button and
 * TriggerBehavior call OnBackBtnClick. Both paths go through WinLose, which reports to QuestSystem
 * and turns the main camera back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BirdHouseController : MonoBehaviour
{
    public GameObject cg;
    public int builtNumber;
    public bool isBirdLevel = true;
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Lets WinLose report only the first result, even when a win and a loss both arrive.
    /// </summary>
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
        Invoke("Delay", 6f);
    }

    void Delay()
    {
        cg.SetActive(true);
        if (isBirdLevel)
            GetComponent<Timer>().startTimer(50);
        
        if (References.Instance && References.Instance.mainCam)
            References.Instance.mainCam.GetComponent<Camera>().enabled = false;

        if (GameObject.Find("TrafficCarsContainer"))
            GameObject.Find("TrafficCarsContainer").SetActive(false);
    }

    IEnumerator WinLose(bool win, float time = 2)
    {
        // The delay runs before the once-only check, so whichever call finishes waiting first
        // decides the result: a zero-second back click beats a two-second loss.
        yield return new WaitForSeconds(time);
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

    public void OnBackBtnClick(float t = 0f)
    {
        StartCoroutine(WinLose(false,t));
    }

    public void BirdHouseComplete()
    {
        StartCoroutine(WinLose(true, 0f));
        GetComponent<Timer>().stop = true;
    }
}
