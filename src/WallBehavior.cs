/*
 * Runs a two-coat wall painting task. StartBehavior enables the wall's collider and shows the use
 * button. StartPainting moves the player to the "PlayerStandingPosition" object, marks them busy
 * and plays the paint animation. Two seconds later Update starts raising the material's alpha, and
 * at six seconds EndTask frees the player. The first EndTask advances the objective and reopens
 * the wall for another coat; the second clears HandPosition.lookRotate and completes the task.
 */
using UnityEngine;

public class WallBehavior : MonoBehaviour
{
    private bool paintCheck;
    private int count;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (paintCheck)
        {
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the material stay unchanged.
            Color temp = this.gameObject.GetComponent<Renderer>().material.color;
            // At 0.04 per second, the four seconds between ChangeAlpha and EndTask add about 0.16
            // alpha per coat.
            temp.a += 0.04f * Time.deltaTime;
            this.gameObject.GetComponent<Renderer>().material.color = temp;

        }

    }

    public void StartBehavior()
    {
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
    }

    public void StartPainting()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        // Local values are copied, so this matches the marker's world pose only when both objects
        // share the same parent space.
        GameObject.FindGameObjectWithTag("Player").transform.localPosition = GameObject.Find("PlayerStandingPosition").transform.localPosition;
        GameObject.FindGameObjectWithTag("Player").transform.localEulerAngles = GameObject.Find("PlayerStandingPosition").transform.localEulerAngles;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("paint");
        Invoke("ChangeAlpha", 2f);
        Invoke("EndTask", 6);
    }
    void ChangeAlpha()
    {
        paintCheck = true;
    }
    void EndTask()
    {
        count++;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        // count starts at 0, so the first coat goes to the else branch and the second completes
        // the task.
        if (count == 2)
        {
            FindObjectOfType<HandPosition>().lookRotate = false;

            FindObjectOfType<QuestSystem>().TaskComplete();
        }
        else
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
            // Clearing paintCheck stops the fade until the next coat; the alpha already gained is
            // kept.
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true); paintCheck = false;
        }
    }
}
