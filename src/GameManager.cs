using UnityEngine;

/// <summary>
/// Kept across scenes: saves the progress of a finished level and shows the level's result.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum SoundState
    {
        ADDSODASOUND, BABYCRYINGSOUND, BIRD, BOXING, BUGSPRAYSOUND, BUSENGINESOUND, BUSHORNSOUND,
        BUTTONCLICKSOUND, CARDOOR, CARENGINE, CARSTART, DOOR_OPENING_SOUND, DRESSCLICK, FIREALARMSOUND,
        FISHINGREELSOUND, FOOTBALL, GOLFHITSOUND, GOLFPUTSOUND, GRILL, JOGGING, KITEFLYSOUND,
        LEVELCOMPLETIONSOUND, LEVELFAIL, PICKUPITEMSOUND, PLAYERRUNSOUND, PUNCHVD, PUZZLEGAMESOUND,
        ROBERRYBG, ROTATEANTENNA, SCRAPER, SCREAMSOUND, SNOWBALLHIT, SNOWMAN, SOLARSYSTEMSOUND,
        STRAWBERRYFALLSOUND, THIEFHIT, THROWWATER, TRUNKOPENCLOSE, TVOFF, TVPLAYING, TYRESQUEALING,
        WATERLEAK, WoodenVD
    }

    public GameObject levelCompletePanel;
    public GameObject levelFailPanel;

    /// <summary>
    /// Marks the finished level with its stars and unlocks the one after it.
    /// </summary>
    public void SaveNextLevel(int level)
    {
        UserPrefs.LevelsStars[level] = 3;
        if (PlayerPrefs.GetInt("UnlockedLevel") < level + 1)
        {
            PlayerPrefs.SetInt("UnlockedLevel", level + 1);
        }
        PlayerPrefs.Save();
    }

    public void LevelComplete()
    {
        Debug.Log("Level " + (Constants.selectedLevel + 1) + " complete");
        levelCompletePanel.SetActive(true);
    }

    public void LevelFail()
    {
        Debug.Log("Level " + (Constants.selectedLevel + 1) + " failed");
        levelFailPanel.SetActive(true);
    }
}
