/*
 * Turns on one player model and gives the Animator that model's Avatar, using the "PlayerChar"
 * value saved by `CharacterSelection`.
 */
using UnityEngine;

public class DumyPlayerChanger : MonoBehaviour
{
    public GameObject[] players;
    public Avatar[] playerAvatar;

    private Animator ani;
    public bool isBikeLevel = true;


    private void Awake()
    {
        // Outside bike levels `Awake` does nothing, and `SetupPlayer` must be called from
        // elsewhere.
        if (!isBikeLevel)
        {
            return;
        }
        SetupPlayer();
    }

    public void SetupPlayer()
    {
        ani = GetComponent<Animator>();
        // A saved 0, which is also the value when the key was never set, selects entry 0. Any
        // other value selects entry 2, so both arrays need at least three entries.
        if (PlayerPrefs.GetInt("PlayerChar") == 0)
        {

            players[0].SetActive(true);
            ani.avatar = playerAvatar[0];
            ani.enabled = true;
        }

        else
        {
            players[2].SetActive(true);
            ani.avatar = playerAvatar[2];
            ani.enabled = true;
        }
    }
}
