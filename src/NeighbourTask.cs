/*
 * Runs a neighbour NPC who asks for tools. Entering the trigger shows the request. A held item
 * tagged wrongItem gets a refusal. A held item whose name contains Toolbox is taken once, put in
 * the NPC's hand, and three seconds later the quest task ends. Leaving the trigger hides the
 * request.
 */
using UnityEngine;

public class NeighbourTask : MonoBehaviour
{
    public Transform ToolPlacement;
    GameObject tool;
    public bool gotTool;

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"Can you give me your tools",3);
        }
        // Each GetComponent result is tested before use. The early return means a wrong item never
        // reaches the toolbox check below.
        if(c.gameObject.CompareTag("Player") && c.gameObject.GetComponent<InteractionManager>() && c.gameObject.GetComponent<InteractionManager>().ToPickUp && c.gameObject.GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"No ! that's not what i want!",3);
            return;
        } if (c.gameObject.CompareTag("Player") && !gotTool && (c.gameObject.GetComponent<InteractionManager>().ToPickUp != null) && c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("Toolbox"))
        {
            // The player stays busy from the hand-over until EndTask releases them.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"Thanks",3);
            gotTool = true;
            GetComponent<NpcWalk>().PickInHand();
            tool = c.gameObject.GetComponent<InteractionManager>().ToPickUp;
            // Clearing ToPickUp before reparenting means the player no longer counts as holding
            // the toolbox.
            c.gameObject.GetComponent<InteractionManager>().ToPickUp = null;
            tool.transform.SetParent(ToolPlacement);
            tool.transform.localPosition = Vector3.zero;
            tool.transform.localEulerAngles = Vector3.zero;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

            // gotTool stays true afterward, so later entries only show the request dialog.
            Invoke("EndTask", 3f);
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"Can you give me your tools",3);
        }
    }

    void EndTask()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false,"Thanks",3);
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
