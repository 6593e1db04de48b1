/*
 * Counts down a two-minute room-decorating clock that starts two seconds after Start. It reports a
 * loss to QuestSystem when time runs out and a win once the shared decorate counter in References
 * reaches 15. GoBack reports a loss at once.
 */
using UnityEngine;
using UnityEngine.UI;
public class DecorateRoom1 : MonoBehaviour
{
    public GameObject Timer;
    /// <summary>
    /// Remaining time starts at 1:59 while the label already reads 02:00.
    /// </summary>
    int minute = 1;
    float second = 59;
    int intsecond;
    bool Starttime;
    // Use this for initialization
    void Start()
    {
        Timer.GetComponent<Text>().text = "02:00";
        Invoke("SetTimer", 2);
    }

    // Update is called once per frame
    void Update()
    {
        if (Starttime == true)
        {
            // Empty seconds wrap to 59 and take a minute off. The clock fails only when minute
            // drops below zero, so from 1:59 it runs through the 0:xx minute before failing.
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
                // Pads single-digit seconds: minute 0 with second 7.6 shows "00:07".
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
        if (References.Instance.CounterForRoomDecorate >= 15)
        {
            // The running clock reports the finished room once and closes as on the time-out.
            if (Starttime == true)
            {
                GetComponent<Canvas>().enabled = false;
                GetComponent<CanvasGroup>().alpha = 0;
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            }
            // Clearing Starttime keeps the win from being reported again on later frames while the
            // counter stays at 15 or more.
            Starttime = false;
        }
    }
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
