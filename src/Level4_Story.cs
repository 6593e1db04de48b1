/*
 * Plays a timed intro. The camera sits on camera1 while a TV sound plays; at 5 s the TV is
 * switched off and the dad stands; at 10 s the HUD, minimap and wall protection return and the
 * task completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level4_Story : MonoBehaviour
{
    public GameObject dad, tv;
    public Transform camera1;
    GameObject hud;
    void Start()
    {
        SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        // The HUD is looked up while still active and kept in a field, because GameObject.Find
        // cannot find it once it is inactive, and End needs it to reactivate it.
        hud = GameObject.Find("GamePlayUI");
        hud.SetActive(false);
        FindObjectOfType<SmoothFollow>().
            protectFromWall.enableYaxis = false;
        FindObjectOfType<SmoothFollow>().target = camera1;
        Invoke("init", 5f);
        Invoke("hideTargets", 4.5f);
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.TVPLAYING);
    }
    void hideTargets()
    {
        GetComponent<LevelTargets>().DisableTarget();
    }
    void init()
    {
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        FindObjectOfType<PlayerController>().isBusy = true;
        tv.SetActive(false);

        dad.GetComponent<Animator>().SetTrigger("Stand");
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.TVOFF);
        Invoke("End", 5f);
    }
    void End()
    {
        FindObjectOfType<SmoothFollow>().
            protectFromWall.enableYaxis = true;
        SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
        hud.SetActive(true);
        dad.GetComponent<Animator>().SetTrigger("Stand");
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
