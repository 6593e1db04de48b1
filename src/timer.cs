/*
 * Counts a level's remaining time down once started and shows it as minutes and seconds in a UI
 * Text. When the time runs out it stops and ends the level through whichever controller component
 * sits on the same object.
 */
using UnityEngine;
using System.Xml.Serialization;
using Newtonsoft.Json;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

    float minutes;
    float seconds;
    public Text timerText;
    public float timeLeft = 300;
    /// <summary>
    /// Starts true, so nothing counts or refreshes the text until startTimer is called.
    /// </summary>
    public bool stop = true;

    public bool isBirdLevel = true;
    
    public void startTimer(float from) {
        this.stop = false;
        this.timeLeft = from;
    }

    void Update () {
        if (stop)
        {
            return;
        }
        timeLeft -= Time.deltaTime;

        minutes = Mathf.Floor(timeLeft / 60);
        seconds = timeLeft % 60;

        // The 00 format rounds, so a remainder such as 59.7 would show as 60.
        if (seconds > 59) seconds = 59;
        // Minutes turn negative only once timeLeft drops below zero; the text then shows 00:00.
        if (minutes < 0)
        {
            stop = true;

            minutes = 0;
            seconds = 0;

            // Only the first matching controller in this order is used; with a
            // BirdHouseController, isBirdLevel picks between going back and completing the bird
            // house.
            if (this.GetComponent<FishingController>())
            {
                this.GetComponent<FishingController>().OnBackBtnClick();
            }
            else if (this.GetComponent<FireFlyController>())
            {
                this.GetComponent<FireFlyController>().OnBackBtnClick();
            }
            else if (this.GetComponent<StrawberryController>())
            {
                this.GetComponent<StrawberryController>().OnBackBtnClick();
            }
            else if (this.GetComponent<BirdHouseController>() && isBirdLevel)
            {
                this.GetComponent<BirdHouseController>().OnBackBtnClick(0f);
            }
            else if (this.GetComponent<RainbowController>())
            {
                this.GetComponent<RainbowController>().OnBackBtnClick();
            }
            else if (this.GetComponent<BirdHouseController>() && !isBirdLevel) {
                this.GetComponent<BirdHouseController>().BirdHouseComplete();
            }
        }
        timerText.text = string.Format("Timer: {0:00}:{1:00}",minutes,seconds);
    }
}
