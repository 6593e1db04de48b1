/*
 * Strawberry-catching mini-game. Start hides the menu bar, Delay shows the UI six seconds later,
 * starts a 120-second timer and turns off the main camera, and from eight seconds a berry spawns
 * every 1.5 s. Update moves the basket with the BasketLeft and BasketRight buttons. Each
 * StrawberryFall that hits the basket calls CaptureStrawberry. WinLose reports the result to
 * QuestSystem only once, stops spawning and turns the main camera back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class StrawberryController : MonoBehaviour
{
    public GameObject cg;
    public Text strawberryCounterText;
    public int strwaberryCaptured;
    public GameObject strawberry, basket;
    public CanvasGroup canvasGroup;
    public float basketMoveSpeed = 1f;

    private bool callOnce = true;
    void Start()
    {
        if(GameObject.FindGameObjectWithTag("MenuBar"))
        {
            Transform MenuBar = GameObject.FindGameObjectWithTag("MenuBar").transform;
            MenuBar.GetChild(0).gameObject.SetActive(false);
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().alpha = 0;
            MenuBar.GetChild(1).GetComponent<CanvasGroup>().interactable = false;

            References.Instance.populationManager.SetActive(false);
        }

        Invoke("Delay", 6f);
        InvokeRepeating("SpawnStrawberry", 8, 1.5f);
    }

    void Update()
    {
        // If both buttons are held, right wins because it is tested first.
        if (CrossPlatformInputManager.GetButton("BasketRight"))
            basket.transform.Translate(basket.transform.right * basketMoveSpeed * Time.deltaTime);
        else if (CrossPlatformInputManager.GetButton("BasketLeft"))
            basket.transform.Translate(basket.transform.right * -1 * basketMoveSpeed * Time.deltaTime);

        // After moving, x is clamped to -5..5 and y and z are pinned to -2.7 and 0, keeping the
        // basket on its catch line.
        basket.transform.position = new Vector3(Mathf.Clamp(basket.transform.position.x, -5, 5), -2.7f, 0);
    }

    void SpawnStrawberry()
    {
        // Berries appear at a random x in -4.5..4.5 at height 5, inside the basket's reach. Each
        // gets this controller so it can report a catch.
        Vector3 randomPos = new Vector3(Random.Range(-4.5f, 4.5f), 5, 0);

        GameObject berry = Instantiate(strawberry, randomPos, Quaternion.identity);
        berry.GetComponent<StrawberryFall>().sc = GetComponent<StrawberryController>();
    }

    void Delay()
    {
        cg.SetActive(true);
        GetComponent<Timer>().startTimer(120);

        if(References.Instance != null)
            References.Instance.mainCam.GetComponent<Camera>().enabled = false;
    }

    public void CaptureStrawberry()
    {
        strwaberryCaptured++;
        strawberryCounterText.text = string.Format("Strawberry Captured: {0}/25", strwaberryCaptured);
        SoundManager.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);

        // The 25th catch stops the Timer and schedules a win two seconds later. Catches during
        // that wait start more WinLose calls, but callOnce lets only one report through.
        if(strwaberryCaptured >= 25)
        {
            StartCoroutine(WinLose(true, 2f));
            GetComponent<Timer>().stop = true;
        }
    }

    IEnumerator WinLose(bool win, float time = 2)
    {
        yield return new WaitForSeconds(time);
        if (callOnce)
        {
            callOnce = false;
            CancelInvoke("SpawnStrawberry");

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
    /// A zero delay makes the loss report right away, ahead of any pending two-second win.
    /// </summary>
    public void OnBackBtnClick()
    {
        StartCoroutine(WinLose(false, 0f));
    }
}
