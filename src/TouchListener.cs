/*
 * Lets the player choose a cleaning bottle by clicking. While bottleSelected is false, a click
 * casts a ray from the main camera up to 3 units. If the ray hits an object whose name contains
 * "Bottle", the code saves its pose, plays its Use animation and schedules resetBottle five
 * seconds later. resetBottle puts the bottle back, reopens selection and compares the bottle's
 * name with the one StainTask.stainType requires. A match sets hasMaterial and calls ResetMom;
 * otherwise a hint appears.
 */
using UnityEngine;

public class TouchListener : MonoBehaviour
{
    public GameObject machine;
    public bool bottleSelected;
    bool show;
   

    Vector3 pos; Quaternion rot; GameObject bottle;

    // Use this for initialization
    void Start()
    {
        show = false;
        // Starting true ignores clicks until StainTask.Wash clears the flag.
        bottleSelected = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !bottleSelected)
        {
            Ray cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayHit;
            // The third argument is the maximum ray distance, so bottles more than 3 units from
            // the camera can't be picked.
            if (Physics.Raycast(cameraRay, out rayHit, 3))
            {
                if (rayHit.transform.name.Contains("Bottle"))
                {
                    // Setting this at once blocks further clicks until resetBottle runs five
                    // seconds later.
                    bottleSelected = true;
                    bottle = rayHit.collider.gameObject;
                    pos = rayHit.transform.position;
                    rot = rayHit.transform.rotation;
                    rayHit.collider.gameObject.GetComponent<Animator>().SetTrigger("Use");
                    Invoke("resetBottle", 5);
                }
            }
        }

    }

    public void resetBottle()
    {
        bottle.transform.position = pos;
        bottle.transform.rotation = rot;
        // Selection reopens even after a correct bottle, so later clicks are still accepted.
        bottleSelected = false;
        // stainType 1 needs "WaterBottle", 2 "VinegarBottle" and 3 "DetergentBottle", matched
        // exactly rather than by Contains; for example, stainType 2 with WaterBottle gives the
        // wrong-material hint.
        switch(machine.GetComponent<StainTask>().stainType)
        {
            case 1:
                if (bottle.transform.name == "WaterBottle")
                {
                    machine.GetComponent<StainTask>().hasMaterial = true;
                    machine.GetComponent<StainTask>().ResetMom();
                }
                else if(!show)
                {
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong material, Choose another one...", 3);
                    Invoke("HideShow", 3);
                }
                break;
            case 2:
                if (bottle.transform.name == "VinegarBottle")
                {
                    machine.GetComponent<StainTask>().hasMaterial = true;
                    machine.GetComponent<StainTask>().ResetMom();
                }
                else if (!show)
                {
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong material, Choose another one...", 3);
                    Invoke("HideShow", 3);
                }
                break;
            case 3:
                if (bottle.transform.name == "DetergentBottle")
                {
                    machine.GetComponent<StainTask>().hasMaterial = true;
                    machine.GetComponent<StainTask>().ResetMom();
                }
                else if (!show)
                {
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong material, Choose another one...", 3);
                    Invoke("HideShow", 3);
                }
                break;
        }
    }
    void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Wrong material, Choose another one...", 3);
    }
}
