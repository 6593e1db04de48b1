/*
 * Moves an object between its starting pose and a target pose. Update eases it toward Target while
 * open is true, and back to the pose saved in Start otherwise. OpenDoor also calls Open on a
 * FridgeTask in a parent, if there is one, and plays the door sound.
 */
using UnityEngine;

public class OpenBehaviour : MonoBehaviour
{
    public bool open;
    bool canOpen;
    public Transform Target;
    public Transform Object;

    Vector3 LastPosition;
    Vector3 LastRotation;
    // Start is called before the first frame update
    void Start()
    {
        LastPosition = Object.position;
        // Start saves the world position but the local rotation, and Update restores them in the
        // same spaces.
        LastRotation = Object.localEulerAngles;
    }

    public void OpenDoor()
    {
        if (!canOpen)
        {
            if (transform.GetComponentInParent<FridgeTask>())
            {
                transform.GetComponentInParent<FridgeTask>().Open();
            }
            // Trigger is scheduled through Invoke rather than called directly. canOpen blocks
            // repeat calls until Trigger has run and reset it.
            Invoke("Trigger",0f);
            canOpen = true;
        }
    }
    void Trigger()
    {
        open = true;
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);
        canOpen = false;
    }
    // Update is called once per frame
    void Update()
    {
        if(open)
        {
            // Lerp with Time.deltaTime*2 covers a fraction of the remaining gap each frame, about
            // 3.3% at 60 fps, so the motion slows as it nears the target.
            Object.position = Vector3.Lerp(Object.position,Target.position,Time.deltaTime*2);
            Object.localEulerAngles = Vector3.Lerp(Object.localEulerAngles, Target.localEulerAngles, Time.deltaTime * 2);
        }
        if(!open)
        {
            Object.position = Vector3.Lerp(Object.position, LastPosition, Time.deltaTime * 2);
            Object.localEulerAngles = Vector3.Lerp(Object.localEulerAngles, LastRotation, Time.deltaTime * 2);
        }
    }
}
