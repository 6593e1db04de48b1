/*
 * Plays a timed cutscene through chained Invoke calls and one coroutine. The player is hidden
 * after 0.2 s, and at 4 s the girl leaves her victory pose and runs to destinationTarget, and
 * family objects named VirtualKidsGirl are hidden. After 2.9 s she stops, is placed at
 * targetPosition, and a two-line exchange with dad plays. Four seconds later the player returns,
 * the screen fades, level10Object appears, dad and rain are hidden, and three seconds after that
 * the girl deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
public class GirlRainAI : MonoBehaviour
{
    public Transform targetPosition;
    public Transform destinationTarget;
    Animator _animator;
    NavMeshAgent _agent;
    GameObject player;
    public Transform dad;
    public GameObject level10Object, cutSceneObject, rain;

    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        player = SingletonForScripts<References>.Instance.player;
        Invoke("DisablePlayer", 0.2f);
        Invoke("StartRunning", 4);
        Invoke("DisableFamilyGirl", 4f);
        _animator.SetBool("Victory", true);
    }

    void DisablePlayer()
    {
        // Fetches the player again in case References had none when Start ran.
        if (!player)
            player = SingletonForScripts<References>.Instance.player;
        player.SetActive(false);
    }
    void DisableFamilyGirl()
    {
        foreach (GameObject item in SingletonForScripts<FamilyManager>.Instance.family)
        {
            // Matches by substring, so every family object whose name contains VirtualKidsGirl is
            // hidden.
            if (item.name.Contains("VirtualKidsGirl"))
                item.SetActive(false);
        }
    }

    void StartRunning()
    {
        _animator.SetBool("Run", true);
        _animator.SetBool("Victory", false);
        _agent.SetDestination(destinationTarget.position);
        Invoke("StopRunning", 2.9f);
    }

    void StopRunning()
    {
        _animator.SetBool("Run", false);
        _agent.isStopped = true;
        // The agent is stopped and disabled so SetPositions can place the transform directly 0.1 s
        // later.
        _agent.enabled = false;
        Invoke("SetPositions", 0.1f);
    }

    void SetPositions()
    {
        transform.localPosition = targetPosition.localPosition;
        transform.localEulerAngles = targetPosition.localEulerAngles;
        StartCoroutine(StartConversation());
    }

    IEnumerator StartConversation()
    {
        yield return new WaitForSeconds(1);
        SingletonForScripts<TutorialManager>.Instance.SetDialogBoxPosition(transform.position);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Dad! It's raining outside. Can you show me how the rain is formed?", 3f);
        yield return new WaitForSeconds(3);
        SingletonForScripts<TutorialManager>.Instance.SetDialogBoxPosition(dad.position);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Sure, I'll show you after the rain has stopped.", 3f);
        Invoke("StartLevel", 4);
    }

    void StartLevel()
    {
        player.SetActive(true);
        StartCoroutine(SingletonForScripts<References>.Instance.Fade.GetComponent<StartFade>().StartFading(1));
        level10Object.SetActive(true);
        dad.gameObject.SetActive(false);
        rain.gameObject.SetActive(false);
        Invoke("DisableGirl", 3);
    }
    void DisableGirl()
    {
        gameObject.SetActive(false);
    }

}
