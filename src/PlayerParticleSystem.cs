/*
 * Switches effect objects on or off by name; only levelcomplete is handled, so any other type does
 * nothing.
 */
using UnityEngine;

public class PlayerParticleSystem : MonoBehaviour
{
    public GameObject LevelComplete;

    public void ShowHide(string type, bool value)
    {
        switch (type)
        {
            case "levelcomplete": LevelComplete.SetActive(value); break;
        }
    }


}
