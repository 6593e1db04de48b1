/*
 * Drives a throw-and-fetch task. ThrowBall turns the player to the direction transform's angles,
 * triggers the throw animation and marks the player busy. After 1.5 seconds, ActiveDog activates
 * the CatBallTask on the cat and, if one is assigned, on the boy. GotBackBall schedules EndTask
 * two seconds later, which frees the player and reports completion to QuestSystem. The ballThrow
 * and BallBroughtBack flags let each step run only once.
 */
using UnityEngine;

public class PlayTask : MonoBehaviour
{
    public Transform direction;
    public bool BallBroughtBack;
    bool ballThrow;
    public GameObject cat,boy;
    public void ThrowBall()
    {
        if (!ballThrow)
        {
            GameObject.FindWithTag("Player").transform.localEulerAngles = direction.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("throw");
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);          
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            ballThrow = true;
            Invoke("ActiveDog", 1.5f);
        }
    }
    void ActiveDog()
    {
        cat.GetComponent<CatBallTask>().active = true;
        // boy is optional, while cat must be assigned for this method to reach this line.
        if (boy != null)
        {
                boy.GetComponent<CatBallTask>().active = true;
        }

    }

    public void GotBackBall()
    {
        if (!BallBroughtBack)
        {
            BallBroughtBack = true;
            Invoke("EndTask", 2);
        }
    }
    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
