/*
 * Teleports this object between the MoveOutSide and MoveInSide markers when it touches either and
 * starts the References fade-in; Move blocks further jumps for five seconds so landing on the
 * other marker doesn't send it straight back.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{

    bool Move;
    void OnTriggerEnter(Collider c)
    {
        if (c.name.Equals("MoveOutSide") && Move == false)
        {
            transform.position = GameObject.Find("MoveInSide").transform.position;
            Move = true;
            Invoke("Reset", 5);
            StartCoroutine(SingletonForScripts<References>.Instance.FadeIn());
        }
        if (c.name.Equals("MoveInSide") && Move == false)
        {
            transform.position = GameObject.Find("MoveOutSide").transform.position;
            Move = true;
            Invoke("Reset", 5);
            StartCoroutine(SingletonForScripts<References>.Instance.FadeIn());
        }
    }
    void Reset()
    {
        Move = false;
    }
}
