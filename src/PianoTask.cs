/*
 * Seats the player at a piano. PlayPiano makes the player busy, moves them to targetPosition,
 * shows the chair and opens the piano UI. EndPianoPlay reverses this: it stops the audio source,
 * advances the objective and completes the quest task.
 */
using UnityEngine;

public class PianoTask : MonoBehaviour
{
    public Transform targetPosition;
    public GameObject Chair;
    bool isPlayingPiano;
    AudioSource sc;
    private void Start()
    {
        sc = gameObject.GetComponent<AudioSource>();
    }
    public void PlayPiano()
    {
        // isPlayingPiano blocks a second start while the player is already seated.
        if (!isPlayingPiano)
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("piano");
            GameObject.FindWithTag("Player").transform.position = targetPosition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = targetPosition.localEulerAngles;
            Chair.SetActive(true);
            isPlayingPiano = true;
            PlayMusic();
        }
    }

    public void PlayMusic()
    {
        FindObjectOfType<MenuItemInteraction>().PianoUi.SetActive(true);
    }

    public void EndPianoPlay()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<MenuItemInteraction>().PianoUi.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("stoppiano");
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        isPlayingPiano = false;
        // The chair is hidden 1.5 seconds after the stop trigger rather than at once, while the UI
        // and busy flag change immediately.
        Invoke("hideseat", 1.5f);
        sc.Stop();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }

    void hideseat()
    {
        Chair.SetActive(false);
    }
}
