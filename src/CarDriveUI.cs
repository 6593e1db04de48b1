using UnityEngine;

/// <summary>
/// The driving controls shown while the player drives. ToggleDrive shows the picked gear's button
/// as selected: 1 is forward and any other value reverse. The pause
/// button goes to menuManager: a level that hides the menu bar (Level18Manager) hands its
/// MenuManager over here, as a hidden one cannot be found; otherwise it is looked up.
/// </summary>
public class CarDriveUI : MonoBehaviour
{
    public static MenuManager menuManager;

    public GameObject driveSelected;
    public GameObject reverseSelected;
    public void ToggleDrive(int direction)
    {
        driveSelected.SetActive(direction == 1);
        reverseSelected.SetActive(direction != 1);
    }

    public void OnPauseButton()
    {
        if (!menuManager)
            menuManager = FindObjectOfType<MenuManager>();
        menuManager.OnButtonPress("Pause");
    }
}
