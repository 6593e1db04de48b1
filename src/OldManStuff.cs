/*
 * Runs an old man NPC who asks for his toolbox. Entering the trigger shows the request, and
 * leaving it hides the request. A held item tagged wrongItem gets an angry refusal. The first held
 * item whose name contains Toolbox is taken: he plays his pick animation, the item is placed at
 * ToolPlacement, and three seconds later the quest task completes.
 */
using UnityEngine;

public class OldManStuff : MonoBehaviour
{
    GameObject tool;
    public Transform ToolPlacement;
    public bool gotTool;
    Animator _animator;
    // Start is called before the first frame update
    void Start()
    {
        // The animator is cached here for PickInHand, so Start must run before any hand-over.
        _animator = GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            // The request shows on every player entry, even after the toolbox has been delivered.
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "please bring my toolbox from garage..", 3);
        }
        // Each GetComponent result is checked before use. The early return keeps a wrong item from
        // ever reaching the toolbox branch.
        if (c.gameObject.CompareTag("Player") && c.gameObject.GetComponent<InteractionManager>() && c.gameObject.GetComponent<InteractionManager>().ToPickUp && c.gameObject.GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"No ! that's not what i want! >:( ",3);
            return;
        }
        if (c.gameObject.CompareTag("Player") && !gotTool && (c.gameObject.GetComponent<InteractionManager>().ToPickUp != null) && c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("Toolbox"))
        {
            // isBusy holds the player still during the hand-over. EndTask clears it three seconds
            // later.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"Thanks :) ",3);
            gotTool = true;
            PickInHand();
            tool = c.gameObject.GetComponent<InteractionManager>().ToPickUp;
            Debug.Log(tool.name);
            // Clearing ToPickUp takes the toolbox out of the player's hands before it is
            // reparented.
            c.gameObject.GetComponent<InteractionManager>().ToPickUp = null;
            tool.transform.SetParent(ToolPlacement);
            tool.transform.localPosition = Vector3.zero;
            tool.transform.localEulerAngles = Vector3.zero;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            // gotTool makes this branch run only once.
            Invoke("EndTask", 3f);
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"please bring my toolbox from garage..",3);
        }
    }
    void EndTask()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"Thanks :) ",3);
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }

    public void PickInHand()
    {
        // Called during the hand-over to trigger the pick animation on this NPC.
        _animator.SetTrigger("pick");
    }
}
