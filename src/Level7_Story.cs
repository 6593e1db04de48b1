/*
 * Plays the robbery intro. The player is frozen at the origin while roomCam shows the room, with
 * the HUD and minimap hidden. At 4.5 s the targets are hidden and the camera is pulled in.
 * Fourteen seconds later, End restores the HUD, camera and targets, stops the looped sound and
 * completes the task.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level7_Story : MonoBehaviour
{
   
    public Transform roomCam;
    GameObject hud;
    // Use this for initialization
    void Start()
    {
        SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Stop();
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.ROBERRYBG);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").transform.position = Vector3.zero;
        GameObject.FindWithTag("Player").transform.localEulerAngles = Vector3.zero;
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
        FindObjectOfType<SmoothFollow>().target = roomCam;
        // The HUD is found while still active and stored, because GameObject.Find cannot locate it
        // after it is deactivated.
        hud = GameObject.Find("GamePlayUI");
        hud.SetActive(false);
        SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        Invoke("hideTargets", 4.5f);
    }
    void hideTargets()
    {
        GetComponent<LevelTargets>().DisableTarget();
        FindObjectOfType<SmoothFollow>().distance = 1.4f;
        FindObjectOfType<SmoothFollow>().height = 0.6f;
        Invoke("End", 14);
    }
    void End()
    {
        hud.SetActive(true);
        SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
        GetComponent<LevelTargets>().EnableTarget();
        FindObjectOfType<QuestSystem>().TaskComplete(true);
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
    }
}
