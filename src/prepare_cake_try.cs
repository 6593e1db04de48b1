/*
 * Runs a cooking step. Adding Egg, ChickenBowl and choco_Bowl to the pan sets one flag each, and
 * once all three are set the pan becomes pick-up-able and the oven appears. `OnOven` starts a
 * 30-second count-up on the shared digital clock. When it ends, the plate and bottle are shown,
 * the camera moves to `layering_view`, and `touch_bottle` is allowed to accept a bottle tap. Each
 * stage calls `ObjectiveManager.NextObjective`.
 */
using UnityEngine;
using UnityEngine.UI;

public class prepare_cake_try : MonoBehaviour {




    public bool isEgg;
    public bool isChicken;
    public bool isChoco;



    public GameObject mixture;
    public GameObject oven;
    public GameObject poured;
    public GameObject cake_plate;
    public GameObject deepPan;
    public GameObject bottle;
    public Transform  layering_view;
    


    private int time;
    private Text timer;
    // Use this for initialization
    void Start () {

     

        // Removes the tags from the "DadCar" and "BonusCar" objects if they exist in the scene.
        if (GameObject.Find("DadCar"))
        {
            GameObject.Find("DadCar").tag = "Untagged";
        }
        if (GameObject.Find("BonusCar"))
        {
            GameObject.Find("BonusCar").tag = "Untagged";
        }

        // Seven seconds after start, calls `DisableTarget` on the scene's `LevelTargets`.
        Invoke("disable_target", 7);

    }

    // Update is called once per frame
    void Update () {
		
	}



    void disable_target()
    {
        Debug.Log("called");
        FindObjectOfType<LevelTargets>().DisableTarget();
    }

    public void addItemsInPan(string item)
    {


        // Egg and ChickenBowl both show `poured`, while choco_Bowl shows `mixture`. Item names
        // that match none of these change nothing.
        if (item == "Egg")
        {
            isEgg = true;
            poured.gameObject.SetActive(true);
         
        }
        else if(item=="ChickenBowl")
        {
            isChicken = true;
            poured.gameObject.SetActive(true);
           
        }
        else if (item == "choco_Bowl")
        {
            isChoco = true;
           
            mixture.SetActive(true);

        }

        

        // Items can arrive in any order; the pan is released on whichever call completes the set.
        // Repeated items keep the flags true, so a later repeat runs this block again.
        if (isChoco && isChicken && isEgg)
        {
            // The pan is re-tagged "PickupItem", and its BoxCollider is turned off and straight
            // back on.
            deepPan.transform.tag = "PickupItem";
            deepPan.transform.GetComponent<BoxCollider>().enabled = false;
            deepPan.transform.GetComponent<BoxCollider>().enabled = true; 
            oven.gameObject.SetActive(true);
            

        }

    }

    public void OnOven()
    {

        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

        // Untags the oven after it is switched on.
        oven.tag = "Untagged";

        Debug.Log("on");
        SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(true);
        oven.transform.GetChild(0).gameObject.SetActive(true);
        timer = SingletonForScripts<References>.Instance.DigitalTimer;
        timer.text = "00:00";



        Invoke("startTimer", 1);

    }


    void startTimer()
    {
       
        Debug.Log("time started");
        // Counts up from 0 with no zero padding, so the first tick shows "00:1" and the last shows
        // "00:30".
        time++;

        timer.text = "00:" + time;
        if (time < 30)
        {
            Invoke("startTimer", 1);
        }
        else
        {
            SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(false);
            oven.transform.GetChild(0).gameObject.SetActive(false);
            cake_plate.SetActive(true);
            bottle.SetActive(true);

            FindObjectOfType<SmoothFollow>().target = layering_view;
            // Clearing this flag is what lets `touch_bottle` react to a tap on a bottle; until
            // then its `Start` keeps it set.
            FindObjectOfType<touch_bottle>().bottleSelected = false;

            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            SingeltonBase<SoundManager>.Instance.StopLoopedSound();


        }


    }

}
