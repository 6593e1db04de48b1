using UnityEngine;

/// <summary>
/// The driving controls shown while the player drives. ToggleDrive picks the gear: 1 drives
/// forward and any other value reverses, and the picked gear's button shows as selected. The pause
/// button goes to menuManager: a level that hides the menu bar (Level18Manager) hands its
/// MenuManager over here, as a hidden one cannot be found; otherwise it is looked up.
/// </summary>
public class CarDriveUI : MonoBehaviour
{
    public static MenuManager menuManager;

    public GameObject driveSelected;
    public GameObject reverseSelected;
    /// <summary>1 forward, -1 reverse.</summary>
    [HideInInspector]
    public int driveDirection = 1;

    public void ToggleDrive(int direction)
    {
        driveDirection = direction == 1 ? 1 : -1;
        driveSelected.SetActive(driveDirection == 1);
        reverseSelected.SetActive(driveDirection == -1);
    }

    public void OnPauseButton()
    {
        if (!menuManager)
            menuManager = FindObjectOfType<MenuManager>();
        menuManager.OnButtonPress("Pause");
    }
}
