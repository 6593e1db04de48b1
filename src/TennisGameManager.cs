/*
 * Starts each tennis rally with a countdown that steps once per second through repeated Invoke,
 * then restores the play UI and has the NPC serve. A ball hitting a wall runs the same sequence
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TennisGameManager : MonoBehaviour
{
    public BallLauncher launcher;
    public Text countText;
    public GameObject ReStartPanel;
    public GameObject StartPanel;
    public GameObject PlayUI;
    int count;
    public TennisPlayController NPC_Controller;
    public TennisPlayController Player_Controller;
    public void StartGamePlay()
    {
        count = 3;
        StartCount();
        PlayUI.SetActive(false);
        StartPanel.SetActive(false);
        ReStartPanel.SetActive(false);
        countText.gameObject.SetActive(true);
    }

    void StartCount()
    {
        countText.text = string.Empty + count;
        // With count 3, the text shows 3, 2, 1 a second apart. The call that writes 0 drops count
        // to -1 and hides the text at once, so the rally starts.
        count--;

        if (count >= 0)
        {
            Invoke("StartCount", 1f);
        }
        else
        {
            PlayUI.SetActive(true);
            countText.gameObject.SetActive(false);
            NPC_Controller.RestartGame();
        }
    }

    public void OnBallCollideWithWall()
    {
        StartGamePlay();
    }
}
