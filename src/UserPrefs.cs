/// <summary>
/// The player's settings and progress, and the state that one level's scripts hand to another.
/// </summary>
public static class UserPrefs
{
    public static bool isSound = true;
    public static bool isMusic = true;
    public static bool isJoystick = true;

    /// <summary>Stars (0 to 3) earned in each level, selectedLevel 0 to 18.</summary>
    public static int[] LevelsStars = new int[19];

    /// <summary>The 1-based level number played at each selected level. selectedLevel 18 (the
    /// breakfast level that CookingTask hands on to PlaceBreakfastOnTable) has no objective texts.</summary>
    public static int[] LevelOrder = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19 };

    public static int CounterForCloversWindows;
    public static int restartedCarPuzzle;
    public static bool isDug;
    public static int watered;
    public static SitInsideCar CurrentCarInPlayerUse;
}
