/*
 * Marks the orphanage as the quest target and puts a gift in the player's right hand. When the
 * player enters the trigger, the two NPCs clap and the quest task is completed once.
 */
using UnityEngine;

public class Level14_GoToOrphanage : MonoBehaviour
{
    public Animator male, girl;
    public GameObject gift;

    Transform player;
    bool callOnce = true;
    void Start()
    {
        if (FindObjectOfType<DirectionalArrowController>())
            FindObjectOfType<DirectionalArrowController>().target = transform;

        // The player is looked up two seconds after Start, so an object tagged Player must exist
        // by then.
        Invoke("Delay", 2f);
    }
    void Delay()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        player.GetComponent<Animator>().SetBool("holdBag", true);
        Transform right = player.GetComponent<HandPosition>().RightHand;

        // The gift is parented to the hand bone, so the local offsets below are relative to the
        // hand.
        gift.transform.parent = right;
        gift.transform.localPosition = new Vector3(0, .192f, -0.011f);
        gift.transform.localEulerAngles = new Vector3(30.5f, 0, 0);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && callOnce)
        {
            callOnce = false;

            male.SetTrigger("Clap");
            girl.SetTrigger("Clap");
            FindObjectOfType<QuestSystem>().TaskComplete(true);
            // This hides the first child of the trigger object.
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

}
