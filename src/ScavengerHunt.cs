/*
 * Drives a scavenger-hunt level in which the level canvas appears four seconds after start, with
 * the minimap faded out. On each cupboard trigger without the key, it advances the objective and
 * enables the key's collider and glow. With the key, it shows a message, advances the objective,
 * enables the flag, releases the player's grab, removes the key, shows task2 and starts the door
 * moving in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScavengerHunt : MonoBehaviour
{

    public GameObject baseball;
    public GameObject cupboardTrigger, cupboardKey;
    public GameObject countryFlag;
    public bool keyInHand;
    bool openCupboard;
    public GameObject task1, task2, task3;
    public Canvas levelCanvas;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("ShowCanvas", 4);
        SingletonForScripts<References>.Instance.MiniMapUI.GetComponent<CanvasGroup>().alpha = 0;
    }

    void ShowCanvas()
    {
        levelCanvas.gameObject.SetActive(true);
    }

    public void CupboardTriggerBehavior()
    {
        if (!keyInHand)
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            ColliderAndEffect(cupboardKey, true);
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Chocolate Box found!", 3);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            ColliderAndEffect(countryFlag, true);
            // The grab flag is cleared only when References holds a player.
            if (SingletonForScripts<References>.Instance.player)
                SingletonForScripts<References>.Instance.player.GetComponent<HandPosition>().Grabed = false;
            openCupboard = true;
            Destroy(cupboardKey);
            task2.SetActive(true);
        }

    }

    public void ColliderAndEffect(GameObject g, bool value)
    {
        g.GetComponent<BoxCollider>().enabled = value;
        // The glow child is optional, and without one only the collider changes.
        if (g.transform.Find("glow"))
            g.transform.Find("glow").gameObject.SetActive(value);
    }
    // Update is called once per frame
    void Update()
    {
        // openCupboard is never cleared, so this runs every frame once the cupboard has opened.
        if (openCupboard)
        {
            // Eases the door toward y = -0.67 a little each frame.
            SingletonForScripts<References>.Instance.RoomCupboardDoor.transform.localPosition
            = Vector3.Lerp(SingletonForScripts<References>.Instance.RoomCupboardDoor.transform.localPosition,
                new Vector3(SingletonForScripts<References>.Instance.RoomCupboardDoor.transform.localPosition.x, -0.67f, SingletonForScripts<References>.Instance.RoomCupboardDoor.transform.localPosition.z),
                3f * Time.deltaTime);
        }
    }
}
