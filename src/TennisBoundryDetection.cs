/*
 * When the object named TennisBall enters, hides the ball and has the manager restart the
 * countdown.
 */
using UnityEngine;

public class TennisBoundryDetection : MonoBehaviour
{
    public TennisGameManager manager;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "TennisBall")
        {
            other.gameObject.SetActive(false);
            manager.OnBallCollideWithWall();
        }
    }
}
