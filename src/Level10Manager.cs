/*
 * Drives the fire level. A NavMesh-moving fire heads for target, and if it comes within one unit
 * the task is reported lost two seconds later. Particle collisions reported to this object count
 * up to 150 on a fill bar, and the fire effect stops at the last one. A "Big Fire" phase is
 * started once by Update when fireMoving is false and once is unset. The level ends through
 * ixnofen.EndLevel two seconds after the 150th hit, but only if the fire is no longer moving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class Level10Manager : MonoBehaviour
{

    public ParticleSystem fire;
    public GameObject fire2;
    public bool stopped;
    public NavMeshAgent MovingFire;
    public Transform target;
    public BoxCollider SprayPoint;
    bool once;
    public IxnofenController ixnofen;
    /// <summary>
    /// Count of particle collisions, shown on insectsLeft as a share of 150.
    /// </summary>
    int Hit;

    public Image insectsLeft;


    public bool fireMoving;
    public Transform finalCam;
    public Transform finalCamPos;
    void Start()
    {
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, true);
        insectsLeft = GameObject.Find("FillBarFlies").GetComponent<Image>();
        SingletonForScripts<References>.Instance.BarText.text = "Spreading Fire";
        insectsLeft.fillAmount = 0;
        stopped = false;
        MovingFire.SetDestination(target.position);
        fireMoving = true;
    }

    void Update()
    {
        if (fireMoving)
        {
            // Coming within one unit of target counts as the fire arriving.
            if (Vector3.Distance(MovingFire.transform.position, target.position) < 1f)
            {
                fireMoving = false;
                // The fire got through: the level is lost, so the big-fire phase does not start.
                once = true;
                fire2.SetActive(true);
                Invoke("EndLost", 2);
            }
        }
        else if (!fireMoving && !once)
        {
            // Set first, so this branch runs a single time.
            once = true;
            SprayPoint.enabled = true;
            SingletonForScripts<References>.Instance.BarText.text = "Big Fire";
            insectsLeft.fillAmount = 0;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

        }
    }

    void OnParticleCollision(GameObject other)
    {
        if (!stopped)
        {
            Hit++;
            // The fill rises linearly, e.g. 75 hits gives 75 / 150 = 0.5.
            insectsLeft.fillAmount = (float)Hit / 150;
            if (Hit == 150)
            {
                fire.Stop();
                stopped = true;
                // If the fire is still moving when the count is reached, End is not scheduled
                // here.
                if (!fireMoving)
                {
                    Invoke("End", 2);
                }
            }
        }
    }
    void End()
    {
        ixnofen.EndLevel();
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
    }
    void EndLost()
    {
        finalCam.position = finalCamPos.position;
        finalCam.rotation = finalCamPos.rotation;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(false);
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);

    }

}
