/*
 * Uses the same countdown and win/lose rules as DecorateRoom1, but Start only hides the menu bar
 * and population manager, and only when a MenuBar-tagged object exists. Starttime is set only by
 * SetTimer. Until that runs there is no countdown, no time-out and no win report, even if the
 * decorate counter reaches 15.
 */
using UnityEngine;
using UnityEngine.UI;

public class DecorateRoomMain : MonoBehaviour
{
    public GameObject Timer,wallDecore;
    int minute = 1;
    float second = 59;
    int intsecond;
    bool Starttime;
    // Use this for initialization
    void Start()
    {
        // Child 0 is hidden and child 1 is made transparent and non-interactive. blocksRaycasts is
        // also cleared so child 1 no longer catches clicks over the room.
        if (GameObject.FindGameObjectWithTag("MenuBar"))
        {
            Transform MenuBar = GameObject.FindGameObjectWithTag("MenuBar").transform;
            MenuBar.GetChild(0).gameObject.SetActive(false);
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().alpha = 0;
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().interactable = false;
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().blocksRaycasts = false;

            References.Instance.populationManager.SetActive(false);
        }
    }
    private void Update()
    {
        if (Starttime == true)
        {
            // Empty seconds wrap to 59 and take a minute off. A minute below zero closes the
            // canvas and reports a loss.
            if (second <= 0)
            {
                second = 59;
                minute--;
            }
            if (minute < 0)
            {
                Starttime = false;
                GetComponent<Canvas>().enabled = false;
                GetComponent<CanvasGroup>().alpha = 0;
                FindObjectOfType<QuestSystem>().TaskComplete(false);
            }
            else
            {
                second -= Time.deltaTime;
                intsecond = (int)second;
                if (second < 10)
                {
                    Timer.GetComponent<Text>().text = "0" + minute + ":0" + intsecond;
                }
                else
                {
                    Timer.GetComponent<Text>().text = "0" + minute + ":" + intsecond;
                }
            }
        }
        // The counter is read every frame, but TaskComplete(true) fires only while the clock runs.
        // The clock is then stopped, so the win is reported once.
        if (References.Instance.CounterForRoomDecorate >=15)
        {
            // The running clock reports the finished room once and closes as on the time-out.
            if (Starttime == true)
            {
                GetComponent<Canvas>().enabled = false;
                GetComponent<CanvasGroup>().alpha = 0;
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            }
            Starttime = false;
        }
    }
    /// <summary>
    /// Closes the canvas and reports a loss right away, whether or not the clock is running.
    /// </summary>
    public void GoBack()
    {
        Debug.Log("InFunction");
        GetComponent<Canvas>().enabled = false;
        GetComponent<CanvasGroup>().alpha = 0;
        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }
    void SetTimer()
    {
        Starttime = true;
    }
}
