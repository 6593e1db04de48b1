/*
 * Drives a tyre-change sequence at a car. The player opens the trunk, then carries three tyres in
 * turn to their own drop places: the trunk tyre, the old tyre and the new tyre. Glows mark the
 * next target. tyresDropped counts down from 3 and decides which branch OnTyrePicked and
 * OnTyreDropped take, so each pick must be followed by its drop. OpenCloseTrunk poses the hands
 * with IK, and one second later reset frees the player and enables the next pickup based on
 * whether the trunk is now open or shut.
 */
using UnityEngine;

public class Level6_FixCar : MonoBehaviour
{

    /// <summary>
    /// Tyres still to drop: 3 before the first drop, and 0 once all are placed and EndTask is
    /// scheduled.
    /// </summary>
    int tyresDropped;
    public GameObject[] dropPlaces;
    public BoxCollider newTyre, oldTyre, trunkTyre;
    public GameObject[] glows;
    public Transform[] handPos;
    public BoxCollider trunk;
    public Transform initPos;
    public Transform TrunkOpenPos;
    Animator animator;
    bool trunkOpen;
    // Use this for initialization
    void Start()
    {
        tyresDropped = 3;
        GameObject.FindWithTag("Player").transform.position = initPos.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = initPos.localEulerAngles;
        animator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        ITSCarSpawnerController.Instance.RemoveAllCars(5);
    }
    void reset()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<CharacterIK>().isActiveIK = false;
        // OpenCloseTrunk has already flipped trunkOpen. True means the trunk was just opened, so
        // the trunk tyre becomes pickable; false means it was just closed.
        if (trunkOpen)
        {
            glows[0].SetActive(true);
            trunkTyre.enabled = true;
        }
        else
        {
            dropPlaces[1].SetActive(false);
            oldTyre.enabled = false;
            oldTyre.tag = "Untagged";
            glows[0].SetActive(false);
            glows[1].SetActive(true);

        }
    }
    public void OpenCloseTrunk()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.TRUNKOPENCLOSE);
        FindObjectOfType<PlayerController>().isBusy = true;
        CharacterIK IK = FindObjectOfType<CharacterIK>();
        IK.Hand_Target_L = handPos[0];
        IK.Hand_Target_R = handPos[1];
        // IK targets the left and right hands at handPos[0] and handPos[1] at full weight. reset
        // turns IK off again one second later.
        IK.LevelNo = 3;
        IK.weight = 1;
        IK.isActiveIK = true;
        Invoke("reset", 1);
        glows[0].SetActive(false);
        if (!trunkOpen)
        {
            trunk.enabled = false;
            // While open, the trunk collider is disabled and recentred. enableTrunk turns it back
            // on after the second drop, with a different centre.
            trunk.center = new Vector3(0, -1, 1);
            GameObject.FindWithTag("Player").transform.position = TrunkOpenPos.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = TrunkOpenPos.localEulerAngles;
            GetComponent<DoorOpener>().Open();
            trunkOpen = true;
        }
        else
        {


            trunkOpen = false; GameObject.FindWithTag("Player").transform.position = TrunkOpenPos.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = TrunkOpenPos.localEulerAngles;
            GetComponent<DoorOpener>().Close();
            newTyre.enabled = true;
            glows[0].SetActive(false);
            glows[1].SetActive(true);
        }
    }

    public void OnTyrePicked()
    {
        // The branch depends on the drop count: 3 picks the trunk tyre, 2 the old tyre and 1 the
        // new tyre. At 0, only the pickup button is hidden.
        if (tyresDropped == 1)
        {

            GameObject.FindGameObjectWithTag("Player").transform.LookAt(newTyre.transform);
            newTyre.GetComponent<BoxCollider>().enabled = false;
            animator.SetTrigger("pickupplant");
            dropPlaces[2].SetActive(true);
            glows[2].SetActive(true);
            glows[1].SetActive(false);
        }
        else if (tyresDropped == 2)
        {

            GameObject.FindGameObjectWithTag("Player").transform.LookAt(oldTyre.transform);
            oldTyre.GetComponent<BoxCollider>().enabled = false;
            animator.SetTrigger("pickupplant");
            dropPlaces[1].SetActive(true);
            glows[0].SetActive(true);
            glows[2].SetActive(false);
        }
        else if (tyresDropped == 3)
        {
            GameObject.FindGameObjectWithTag("Player").transform.LookAt(trunkTyre.transform);
            trunkTyre.GetComponent<BoxCollider>().enabled = false;
            animator.SetTrigger("FurniturePick");
            dropPlaces[0].SetActive(true);
            glows[1].SetActive(true);
            glows[0].SetActive(false);

        }
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
    }
    public void OnTyreDropped()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        // The count is decremented first and then checked: the first drop leaves 2, the second 1,
        // the third 0.
        tyresDropped--;
        if (tyresDropped == 0)
        {
            animator.SetTrigger("pickdownplant");
            trunk.enabled = true;
            GameObject.FindGameObjectWithTag("Player").transform.LookAt(dropPlaces[2].transform);
            glows[2].SetActive(false);
            Invoke("EndTask", 3);
        }
        else if (tyresDropped == 1)
        {

            animator.SetTrigger("FurnitureDrop");
            GameObject.FindGameObjectWithTag("Player").transform.LookAt(dropPlaces[1].transform);
            dropPlaces[1].tag = "Untagged";
            // After the second drop, the flat tyre is repositioned at 2 s and the trunk collider
            // returns at 3 s.
            Invoke("enableTrunk", 3f);
            Invoke("resetFlatTyre", 2);
        }
        else if (tyresDropped == 2)
        {

            GameObject.FindGameObjectWithTag("Player").transform.LookAt(dropPlaces[0].transform);
            animator.SetTrigger("pickdownplant");
            dropPlaces[0].tag = "Untagged";
            glows[1].SetActive(false);
            glows[2].SetActive(true);
            oldTyre.enabled = true;
            // The old tyre's collider is enabled for the next pick, and the new tyre object is
            // shown 1.5 s later.
            Invoke("ShowNewTyre", 1.5f);
        }


    }
    void enableTrunk()
    {
        trunk.enabled = true;
        trunk.center = new Vector3(.7f, 0, 0);
    }
    void ShowNewTyre()
    {
        newTyre.gameObject.SetActive(true);
    }
    void resetFlatTyre()
    {
        oldTyre.transform.localPosition = new Vector3(-1.47f, -0.011f, -0.275f);
        oldTyre.transform.localEulerAngles = new Vector3(0, 0, 90);
    }
    void tyreDropped()
    {
        Destroy(trunkTyre.gameObject);
        newTyre.gameObject.SetActive(true);
    }
    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);


    }
}
