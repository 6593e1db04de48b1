/*
 * Sends UI pointer presses to the PlayerSnowBall on the object named "SnowPlayer", choosing the
 * action by this object's own name: a name containing "Duck" reports both press and release, and
 * any other name reports only a throw press.
 */
using UnityEngine;
using UnityEngine.EventSystems;



public class DuckThrowListener : MonoBehaviour , IPointerDownHandler , IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        // The name is tested on every event, so renaming a button in the scene changes which
        // action it drives.
        if (gameObject.name.Contains("Duck"))
        {
            GameObject.Find("SnowPlayer").GetComponent<PlayerSnowBall>().DuckPressedDown();
        }
        else
        {
            GameObject.Find("SnowPlayer").GetComponent<PlayerSnowBall>().ThrowBallPressed();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (gameObject.name.Contains("Duck"))
        {
            GameObject.Find("SnowPlayer").GetComponent<PlayerSnowBall>().DuckPressedUp();
        }
    }
}
