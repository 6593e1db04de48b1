/*
 * Drives a companion NPC on a NavMesh. When given a start target, it walks there with the camera
 * on it while the player is held busy. A "Start" trigger then shows a dialog, after which it
 * follows the player's GirlFollowPoint. Each frame while startWalking is set, its animator and
 * agent speed mirror whether the player is running.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCFollow : MonoBehaviour
{
    public bool startWalking;
    private GameObject player;
    public NavMeshAgent npcAgent;

    public bool BusCheck;

    public float runSpeed = 3.5f;
    public float walkSpeed = 1.4f;

    public Transform startTarget;
    /// <summary>
    /// When a start target is assigned, the main camera's SmoothFollow is aimed at this NPC's
    /// CamPosition child so the opening walk is shown.
    /// </summary>
    void Awake()
    {
        if(startTarget)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().target = transform.Find("CamPosition");
        }
        
    }
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindWithTag("Player"); 
        npcAgent = gameObject.GetComponent<NavMeshAgent>();
      

        if (startTarget)
        {
            npcAgent.destination = startTarget.position;
            // The player is flagged busy for the opening walk.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        }
           
    }

    // Update is called once per frame
    void Update()
    {
        if (startWalking)
        {
            // The idle animation is chosen when the agent is nearly still or within 0.15 beyond
            // its stopping distance; with stoppingDistance 1, anything under 1.15 remaining counts
            // as arrived.
            if (npcAgent.velocity.magnitude <= 0.05f || npcAgent.remainingDistance <= npcAgent.stoppingDistance + 0.15f)
            {
                gameObject.GetComponent<Animator>().SetBool("ToWalking", false);
                gameObject.GetComponent<Animator>().SetBool("ToRunning", false);
            }
            else
            {
                if (player.GetComponent<PlayerController>().isRun)
                {
                    gameObject.GetComponent<Animator>().SetBool("ToWalking", false);
                    gameObject.GetComponent<Animator>().SetBool("ToRunning", true);
                    npcAgent.speed = runSpeed;
                }
                else
                {
                    gameObject.GetComponent<Animator>().SetBool("ToWalking", true);
                    gameObject.GetComponent<Animator>().SetBool("ToRunning", false);
                    npcAgent.speed = walkSpeed;
                }
            }
            // The NPC follows the player only after ShowLevelTaskDetail has cleared startTarget
            // and while BusCheck is off; otherwise the agent keeps its current destination.
            if(!BusCheck && !startTarget)
            {
                npcAgent.SetDestination(player.transform.Find("GirlFollowPoint").position);
            }
            
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("ToWalking", false);
            gameObject.GetComponent<Animator>().SetBool("ToRunning", false);
        }
        
    }

    public void StartBehavior()
    {
        startWalking = true;
        npcAgent.Resume();
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name.Contains("Start"))
        {
            if (startTarget)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Mom its cold outside. Get me some warm clothes", 3f);
                transform.LookAt(GameObject.FindWithTag("Player").transform);
                // The 4-second delay outlasts the 3-second dialog before the task detail replaces
                // it.
                Invoke("ShowLevelTaskDetail", 4f);
            }
        }
    }
    void ShowLevelTaskDetail()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, 3f);
        startTarget = null;
        startWalking = true;
        Level1Manager l1manager = FindObjectOfType<Level1Manager>();
        if (l1manager)
        {
            l1manager.ShowLevelTaskDetail();
        }
    }
}
