/*
 * Drives a multi-step recipe minigame through addItemsInPan, called with the name of the item
 * used. Each item unlocks the next one by enabling its collider and first child, in the order
 * DoughBowl to pizaSouce, then water and after 2 s choco, while cheese unlocks ICE. Ice ends the
 * level after 1.5 s with rain and a zoom camera, and WinLose reports the result. The isEgg,
 * isChicken and isChoco flags gate the oven step, and OnOven runs a separate five-second countdown
 * on the shared digital clock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MakeCake : MonoBehaviour
{
    public bool isEgg;
    public bool isChicken;
    public bool isChoco;
    public GameObject mixture;
    public GameObject oven;
    public GameObject poured;
    public GameObject deepPan;
    public GameObject bottle;
    public GameObject pizaSouce;
    public GameObject choco;
    public GameObject ICE;
    public GameObject IceInJar;
    public GameObject Rain;
    public GameObject ZoomCamera;
    public GameObject Child;
    private int time=0;
    private Text timer;
    public GameObject Water;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void disable_target()
    {
        FindObjectOfType<LevelTargets>().DisableTarget();
    }
    /// <summary>
    /// item must match one of the names exactly, case included; any other string only runs the oven
    /// check at the end.
    /// </summary>
    public void addItemsInPan(string item)
    {
        if(item =="DoughBowl")
        {
            isEgg = true;
            poured.gameObject.SetActive(true);
            // Turning on the sauce's collider and first child makes it the next usable item.
            pizaSouce.GetComponent<BoxCollider>().enabled=true;
            pizaSouce.transform.GetChild(0).gameObject.SetActive(true);

        }
        else if (item == "Ice")
        {
            IceInJar.SetActive(true);
            Invoke("ShowArtificialRain", 1.5f);

           
        }
        else if(item == "pizaSouce")
        {
             Water.SetActive(true);
            StartCoroutine(AfterWater());
        }
         else if(item == "cheese")
        {
           mixture.SetActive(true);
           ICE.gameObject.SetActive(true);
           ICE.GetComponent<BoxCollider>().enabled=true;
            ICE.transform.GetChild(0).gameObject.SetActive(true);

        }
        // This runs after every item. Once all three flags are true, the deep pan is tagged as a
        // pickup, its collider is reset, and the oven and its second child are shown.
        if(isChoco && isChicken && isEgg)
        {
            deepPan.transform.tag="PickupItem";
            deepPan.transform.GetComponent<BoxCollider>().enabled=false;
            deepPan.transform.GetComponent<BoxCollider>().enabled=true;
            oven.gameObject.SetActive(true);
            oven.transform.GetChild(1).gameObject.SetActive(true);

        }
    }
        IEnumerator AfterWater()
    {
        // Two seconds after the water appears, choco becomes usable and isChicken is set.
        yield return new WaitForSeconds(2);
        isChicken = true;
        bottle.SetActive(true);
         choco.GetComponent<BoxCollider>().enabled=true;
            choco.transform.GetChild(0).gameObject.SetActive(true);
    }
     public void OnOven()
    {
        oven.tag="Untagged";
            Debug.Log("on");
        SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(true);
        oven.transform.GetChild(0).gameObject.SetActive(true);
        oven.transform.GetChild(1).gameObject.SetActive(false);
        // The countdown writes into the shared DigitalTimer text, starting from 00:00.
        timer=SingletonForScripts<References>.Instance.DigitalTimer;
        timer.text="00:00";
        Invoke("startTimer", 1f);
    }
    void startTimer()
    {
        Debug.Log("time started");
        // time counts 1, 2, 3, 4, 5 and shows 00:01 to 00:05. It stops after the fifth one-second
        // tick, at 5, and then hides the clock and oven child 0.
        time=time+1;
        timer.text="00:"+time.ToString("00");
        if(time<5){
        Invoke("startTimer",1f);
        }
        else
        {
            SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(false);
            oven.transform.GetChild(0).gameObject.SetActive(false);
           
            SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        }
    }
    void ShowArtificialRain()
    {
        Child.GetComponent<Animator>().SetBool("Claping",true);
        Rain.SetActive(true);
        Rain.GetComponent<ParticleSystem>().Play();
        // The main camera is switched off so the ZoomCamera view shows. WinLose turns it back on 2
        // s later.
        GameObject.FindGameObjectWithTag("MainCamera").gameObject.GetComponent<Camera>().enabled=false;

          ZoomCamera.SetActive(true);
        StartCoroutine(WinLose(true));

    }

     /// <summary>
     /// The zoom lasts 2 s and is followed by a 2 s pause, so the task result arrives 4 s after the
     /// rain starts.
     /// </summary>
     IEnumerator WinLose(bool win)
     {
         yield return new WaitForSeconds(2);
          ZoomCamera.SetActive(false);
         GameObject.FindGameObjectWithTag("MainCamera").gameObject.GetComponent<Camera>().enabled=true;
        yield return new WaitForSeconds(2);
        SingletonForScripts<References>.Instance.CamPosition.SetActive(true);
        if(win)
        FindObjectOfType<QuestSystem>().TaskComplete(true);
        else
         FindObjectOfType<QuestSystem>().TaskComplete(false);
     }
}
