/*
 * Moves the keeper back and forth by setting animator bools: Start advances currentPoint from 0 to
 * 1, which sets MoveR. Each later trigger with an object whose name contains "Point" clears both
 * bools and advances the index with wraparound. With two points it alternates MoveL, MoveR.
 */
using UnityEngine;

public class GoalKeeperController : MonoBehaviour
{
    public Transform[] movePoints;
    int currentPoint;
    Animator anime;
    bool callOnce = true;
    
    void Start()
    {
        anime = GetComponent<Animator>();
        MoveKeeper();
        
    }
    void MoveKeeper()
    {
        currentPoint++;
        if (currentPoint >= movePoints.Length)
            currentPoint = 0;

        if (currentPoint == 1)
        {
            anime.SetBool("MoveR", true);
        }
        else
            anime.SetBool("MoveL", true);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("Point") && callOnce)
        {
            callOnce = false;
            // The three-second reset stops one arrival from advancing the index twice.
            Invoke("ResetCall", 3);
            anime.SetBool("MoveR", false);
            anime.SetBool("MoveL", false);
            MoveKeeper();
        }
    }
    void ResetCall()
    {
        callOnce = true;
    }
}
