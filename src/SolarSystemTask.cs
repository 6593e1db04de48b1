/*
 * Starts and ends the solar system game. StartChat disables the trigger and hides the use button,
 * and seven seconds later PlayGame instantiates the "Games/SolarSystem" resource and plays its
 * sound. EndGame reports the task complete to QuestSystem after another seven seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SolarSystemTask : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void StartChat()
    {
        this.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        Invoke("PlayGame",7);
    }
    IEnumerator Chat(string text, float time)
    {
        yield return new WaitForSeconds(time);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, text, 3);
    }



    void PlayGame()
    {
        // As with any Resources.Load call, a missing asset at this path returns null and
        // Instantiate throws.
        Instantiate(Resources.Load("Games/SolarSystem"));
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SOLARSYSTEMSOUND);
    }


    public void EndGame()
    {
        Invoke("EndTask", 7);
    }
    void EndTask()
    {
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
