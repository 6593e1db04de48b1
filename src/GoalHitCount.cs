/*
 * Counts at most one goal per shot: the first collision with an object named GoalHit clears doOnce
 * and increments goalCount on pc's KickController or DefendController, chosen by isKc. The
 * controller sets doOnce back to true after each shot.
 */
using UnityEngine;

public class GoalHitCount : MonoBehaviour
{

    public Transform pc;
    public bool isKc = true;
    [HideInInspector] public bool doOnce = true;

    // Use this for initialization
    void Start()
    {
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.transform.name == "GoalHit" && doOnce == true)
        {
            doOnce = false;

            if (isKc)
            {
                pc.GetComponent<KickController>().goalCount++;
            }
            else
            {
                pc.GetComponent<DefendController>().goalCount++;
            }
        }
    }
}
