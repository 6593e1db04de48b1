/*
 * Seats the player at a piano and shows the piano UI. EndPianoPlay hides the UI, triggers the stop
 * animation and hides the chair at once.
 */
using UnityEngine;

public class PlayPiano : MonoBehaviour
{
    public Transform targetPosition;
    public GameObject Chair;
    bool isPlayingPiano;
    AudioSource sc;
    private void Start()
    {
        sc = gameObject.GetComponent<AudioSource>();
    }
    public void Play_Piano()
    {
        if (!isPlayingPiano)
        {
            // isBusy is set here, but EndPianoPlay in this class does not clear it.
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
        Debug.Log("Active Piano UI");
    }

    /// <summary>
    /// Unlike PianoTask, this leaves isBusy unchanged and does not stop audio, advance objectives
    /// or complete a task.
    /// </summary>
    public void EndPianoPlay()
    {
        FindObjectOfType<MenuItemInteraction>().PianoUi.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("stoppiano");
        isPlayingPiano = false;
        Chair.SetActive(false);
        Debug.Log("DeeActive Piano UI");
    }
}
