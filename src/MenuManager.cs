using UnityEngine;

/// <summary>
/// The in-game menu bar (tagged MenuBar). Its buttons, and the mini-games' pause buttons, call
/// OnButtonPress with a name: "Pause" stops the game (time scale 0) and opens the pause panel,
/// whose PauseMapCanvas draws the map as it opens; "Resume" closes it and lets time run again.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public GameObject pausePanel;

    /// <summary>
    /// _type must match a case exactly; any other value does nothing.
    /// </summary>
    public void OnButtonPress(string _type)
    {
        switch (_type)
        {
            case "Pause":
                pausePanel.SetActive(true);
                Time.timeScale = 0;
                break;
            case "Resume":
                pausePanel.SetActive(false);
                Time.timeScale = 1;
                break;
        }
    }
}
