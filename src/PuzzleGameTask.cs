using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleGameTask : MonoBehaviour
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
        // Both coroutines start together; their delay arguments stagger the lines, so the reply
        // appears 3.5 seconds after the greeting.
        StartCoroutine(Chat("Hello there, am I talking to Mr. Brown?",0));
        StartCoroutine(Chat("Yes, that's me. Can I know whom I'm talking to?", 3.5f));
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        Invoke("PlayGame", 7);
    }
    IEnumerator Chat(string text, float time)
    {
        yield return new WaitForSeconds(time);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, text, 3);
    }


    void PlayGame()
    {
        // Resources.Load returns null when nothing exists at that path, and Instantiate then
        // throws.
        Instantiate(Resources.Load("Games/PuzzleGame"));
        
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PUZZLEGAMESOUND);   // for puzzle game

    }
    public void EndGame()
    {
        StartCoroutine(Chat("Very well. I am talking from the Police Station.", 0));
        StartCoroutine(Chat("I wanted to talk to you regarding the robbery you reported. ", 3.5f));
        Invoke("EndTask", 7);
    }
    void EndTask()
    {
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
