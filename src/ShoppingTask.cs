/*
 * Sequences a scene in which Dad walks between marked points. Start toggles the TV through TvTask
 * and caches Dad's NavMeshAgent. StartBehavior plays an alarm sound after a second, enables the TV
 * switch, advances the objective and walks Dad to pos1. TvSwitch later starts StartSecondBehavior,
 * which sends Dad on to pos2 after two seconds. StartFinalBehavior shows a dialog, and three
 * seconds later FollowMom advances the objective and starts NPCFollow. Update steers Dad toward
 * the player only while followMan is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ShoppingTask : MonoBehaviour
{
    private GameObject player;
    public GameObject Dad;
    private UnityEngine.AI.NavMeshAgent dadNavMeshAgent;     // Dad nav mesh agent
    public GameObject pos1, pos2;
    public GameObject tvSwitch;
    float checkingDistance = 0.3f;
    bool followMan;
    // Use this for initialization
    void Start()
    {
        // SwitchOnOrOff toggles, so the TV's state after Start is the opposite of TvImage's state
        // in the scene.
        UnityEngine.Object.FindObjectOfType<TvTask>().SwitchOnOrOff();
        player = GameObject.FindWithTag("Player");             // Look for player

        // The agent is cached once here, and StartBehavior and the coroutines use this cached
        // reference.
        if (Dad.GetComponent<NavMeshAgent>())
        { // If Dad has nav mesh agent attatched
            dadNavMeshAgent = Dad.GetComponent<NavMeshAgent>();    // Instantiate Dad nav mesh agent
        }
    }

    private void Update()
    {
        if (followMan)
        {
            // The animation follows the agent's real movement: any nonzero velocity sets
            // ToWalking, and a standstill clears it.
            if (dadNavMeshAgent.velocity.magnitude != 0)
            {        // Dad walking
                Dad.GetComponent<Animator>().SetBool("ToWalking", true);

            }
            else
            {
                Dad.GetComponent<Animator>().SetBool("ToWalking", false);
            }

            // Resetting the destination every frame lets Dad track the player as the player moves.
            dadNavMeshAgent.destination = player.transform.position;    // Set destination to target's position
        }
    }
    public void StartBehavior()
    {
        Invoke("playFireAlarmSound", 1);
        tvSwitch.GetComponent<BoxCollider>().enabled = true;
        pos1.SetActive(true);
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        Dad.GetComponent<Animator>().SetBool("ToWalking", true);
        // The agent is enabled before SetDestination, which needs an active agent on a NavMesh.
        Dad.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        dadNavMeshAgent.SetDestination(pos1.transform.position);      // Set Dad destination
        // Resume clears any earlier stop on the agent so it moves toward the new destination.
        dadNavMeshAgent.Resume();
    }

    void playFireAlarmSound()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.FIREALARMSOUND);        //fire alarm sound
    }

   /// <summary>
   /// Runs only through StartCoroutine, as TvSwitch.TurnTvOff does, and sends Dad on his second leg
   /// two seconds after that call.
   /// </summary>
   public IEnumerator StartSecondBehavior()
    {
        yield return new WaitForSeconds(2);
        Dad.GetComponent<Animator>().SetBool("ToWalking", true);
        pos2.SetActive(true);
        dadNavMeshAgent.SetDestination(pos2.transform.position);      // Set Dad destination
        dadNavMeshAgent.Resume();
    }
   public IEnumerator StartFinalBehavior()
    {
        yield return new WaitForSeconds(2);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true,string.Empty,3);
        Invoke("FollowMom", 3);

    }

    /// <summary>
    /// Runs three seconds after the final dialog, and stopDialogue closes the new box two seconds
    /// later.
    /// </summary>
    void FollowMom()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, string.Empty, 3);
        Invoke("stopDialogue", 2f);
        UnityEngine.Object.FindObjectOfType<NPCFollow>().StartBehavior();

    }
    void stopDialogue()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, 3);
    }
}
