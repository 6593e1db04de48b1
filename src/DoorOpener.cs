/*
 * Moves a door mesh between a closed and an open pose, either by sliding its position or by
 * turning its rotation over time. Moves are driven by calls to Open and Close or, in Auto mode, by
 * a character entering the trigger. Start resolves the target DoorMesh and the default pose
 * transforms before any move. Each move runs as a coroutine, and starting one cancels the running
 * one; when it finishes, the static onDoorOpen event reports the new state with TaskName.
 */
using System.Collections;
using UnityEngine;
public class DoorOpener : MonoBehaviour
{
    [HideInInspector]
    public Transform targetMesh;
    [HideInInspector]
    public DoorMesh doorMesh;
    [Header("Add 'DoorMesh' script to Target")]
    public string targetName;
    public Transform OpenPosition;
    public Transform ClosePosition;
    public AnimationCurve curve;
    public float speed = 1;
    public string TaskName;
    public bool isOpen;
    public float openDelay;
    public bool playDoorSound = true;
    public bool UseLocalRotation;
    // Options for open the door, auto/manually (Auto call when player reaches near the door, manually call from custom script)
    public enum DoorOpenCondition { Auto, Manual };
    public DoorOpenCondition openCondition = DoorOpenCondition.Manual;
    // Door opening types are sliding and rotate
    public enum DoorOpenType { Slide, Rotate };
    public DoorOpenType Type;
    public delegate void OnDoorOpen(bool isOpen, string taskName);
    /// <summary>
    /// Static, so one subscriber hears every door. TaskName tells doors apart; true means opened
    /// and false means closed.
    /// </summary>
    public static event OnDoorOpen onDoorOpen;
    public delegate void OnDoorOpening(string taskName, DoorOpener doorOpener);
    /// <summary>
    /// Raised at the start of Open, before any delay or motion.
    /// </summary>
    public static event OnDoorOpening onDoorOpening;    
    void Start()
    {
        // Doors without their own TaskName report under targetName. The mesh is found by
        // targetName only when the scene holds more than one DoorMesh; with exactly one, that one
        // is used, and with none, reading transform from the null result throws.
        if (TaskName == string.Empty) TaskName = targetName;
        // if there is more than one door, use targetName else get door mesh from component.
        if (FindObjectsOfType<DoorMesh>().Length > 1)
            targetMesh = GameObject.Find(targetName).transform;
        else
            targetMesh = FindObjectOfType<DoorMesh>().transform;
        // Get DoorMesh component from target mesh.
        doorMesh = targetMesh.GetComponent<DoorMesh>();
        // Set Default OpenPosition, ClosePosition transform.
        if (OpenPosition == null) OpenPosition = transform.Find("Open");
        // Child transforms named Open and Close are used only when no pose was assigned.
        if (ClosePosition == null) ClosePosition = transform.Find("Close");
    }
    [ContextMenu("Open")]
    public void Open()
    {
        if (onDoorOpening != null)
            onDoorOpening(TaskName, this);
        // Cancels a running open or close first so two coroutines never drive the mesh at once.
        // The new move starts from wherever the mesh stopped.
        StopAllCoroutines();
        StartCoroutine(OpenDoor());
    }
    [ContextMenu("Close")]
    /// <summary>
    /// This function use to close or open the door.
    /// </summary>
    public void Close()
    {
        StopAllCoroutines();
        StartCoroutine(CloseDoor());
    }
    /// <summary>
    /// This function is used for opening the door like sliding door or opening door.
    /// </summary>
    /// <returns></returns>
    IEnumerator OpenDoor()
    {
        yield return new WaitForSeconds(openDelay);
        if(playDoorSound)
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);
     // This target name gets an extra car door sound on opening and no door sound on closing.
     if (targetName == "DadCarDoor")
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CARDOOR);
       
        if (Type == DoorOpenType.Slide)
        {
            float time = 0;

            // The start pose is captured once, so an interrupted move resumes from the current
            // pose. Lerp clamps t at 1: at speed 1 and 60 frames per second, the mesh lands
            // exactly on the open pose after about 60 frames.
            Vector3 startPosition = targetMesh.position, openPosition = OpenPosition.position;
            while (time < 1)
            {
                time += Time.deltaTime * speed;
                targetMesh.position = Vector3.Lerp(startPosition, openPosition, time);
                yield return null;
            }
            // Reported only after the motion completes; a cancelled move never raises it.
            if (onDoorOpen != null)
                onDoorOpen(true, TaskName);
           

        }
        else
        {
            float time = 0;
            Quaternion startRotation = targetMesh.rotation, openRotation = OpenPosition.rotation;
            while (time < 1)
            {
                time += Time.deltaTime * speed;
                targetMesh.rotation = Quaternion.Lerp(startRotation, openRotation, time);
                yield return null;
            }
            if (onDoorOpen != null)
                onDoorOpen(true, TaskName);
          
        }
        yield return null;
    }

    /// <summary>
    /// This function is used for closing or opening the door from opened state.
    /// </summary>
    /// <returns></returns>
    IEnumerator CloseDoor()
    {
        if (playDoorSound && targetName!="DadCarDoor")
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);

        if (Type == DoorOpenType.Slide)
        {
            float time = 0;
            Vector3 startPosition = targetMesh.position, closePosition = ClosePosition.position;
            while (time < 1)
            {
                time += Time.deltaTime * speed;
                targetMesh.position = Vector3.Lerp(startPosition, closePosition, time);
                yield return null;
            }
            if (onDoorOpen != null)
                onDoorOpen(false, TaskName);
        }
        else
        {
         
        
            // Opening always interpolates world rotations; closing switches to local rotations
            // when UseLocalRotation is set.
            if (UseLocalRotation)
            {
                float time = 0;
                Quaternion startRotation = targetMesh.localRotation, closeRotation = ClosePosition.localRotation;
                while (time < 1)
                {
                    time += Time.deltaTime * speed;
                    targetMesh.localRotation = Quaternion.Lerp(startRotation, closeRotation, time);
                    yield return null;
                }
                if (onDoorOpen != null)
                    onDoorOpen(false, TaskName);
                
            }
            else
            {
                float time = 0;
                Quaternion startRotation = targetMesh.rotation, closeRotation = ClosePosition.rotation;
                while (time < 1)
                {
                    time += Time.deltaTime * speed;
                    targetMesh.rotation = Quaternion.Lerp(startRotation, closeRotation, time);
                    yield return null;
                }
                if (onDoorOpen != null)
                    onDoorOpen(false, TaskName);
            }
        }
        yield return null;
    }
    void OnTriggerEnter(Collider other)
    {
        // Only Auto doors react, and only while neither this opener nor another opener on the same
        // DoorMesh has opened it. The mesh's shared isDoorOpen flag is what stops the second
        // opener.
        if (openCondition == DoorOpenCondition.Auto && !isOpen)
        {
            if (!doorMesh.isDoorOpen)
            {
                // Colliders without one of these character components are ignored.
                if (other.GetComponent<PlayerController>() || other.GetComponent<NPCFollow>() || other.GetComponent<NeighborController_Level13>() || other.GetComponent<NPCPopulation>())
                {
                    Open();
                    // Within this class isOpen is never cleared, so a trigger opens an Auto door
                    // once per opener.
                    isOpen = true;
                    doorMesh.isDoorOpen = true;
                    doorMesh.opener = this;
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (openCondition == DoorOpenCondition.Auto && !isOpen)
        {
            if (other.GetComponent<PlayerController>() || other.GetComponent<NPCFollow>() || other.GetComponent<NPCPopulation>())
            {
                if (doorMesh.opener != null)
                {
                }
            }
        }
    }
}
