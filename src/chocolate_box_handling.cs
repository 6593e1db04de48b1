/*
 * Scripts a gift shop pickup. The directional arrow first points here; take_box makes the level
 * car the drop place and turns off the shop's collider and the arrow. 2.5 s later next_dialogue
 * shows a line, reveals the box and points the arrow at it, and another 2.5 s later the dialog
 * closes and the camera returns to CameraFollow. OnBoxPickUp then shows the box's DropTask
 * position and points the arrow there.
 */
using UnityEngine;

public class chocolate_box_handling : MonoBehaviour {

    public GameObject box;
    public GameObject level_car_obj;
    public GameObject arrow;
    public Transform pickup_chocolates;

    public Transform box_view;
    public Transform box_pos;
    public Transform handover_pos;
    public GameObject giftshop;

    // Use this for initialization
    void Start () {

        if (FindObjectOfType<DirectionalArrowController>())
        {
            FindObjectOfType<DirectionalArrowController>().target = this.transform;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void take_box()
    {
        level_car_obj.tag = "dropPlace";
        giftshop.GetComponent<BoxCollider>().enabled = false;
        arrow.SetActive(false);
        Invoke("next_dialogue", 2.5f);
    }
    public void OnBoxPickUp()
    {
        Transform DropPosition = box.GetComponent<DropTask>().DropPosition;
        DropPosition.gameObject.SetActive(true);
        if (FindObjectOfType<DirectionalArrowController>())
        {
            FindObjectOfType<DirectionalArrowController>().target = DropPosition;
        }
    }
    void clear_dialogue()
    {
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "", 3);

    }
    void next_dialogue()
    {
        // Closes any open box before showing the new line.
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "", 3);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Here You Go Sir", 3);
        box.SetActive(true);
        // The box's first child is shown along with it.
        box.transform.GetChild(0).gameObject.SetActive(true);
        if (FindObjectOfType<DirectionalArrowController>())
        {
            FindObjectOfType<DirectionalArrowController>().target = box.transform;
        }
        Invoke("clear_dialogue", 2.5f);
    }
    public void position_reset()
    {
    }

    public void handover_box()
    {
       
    }
}
