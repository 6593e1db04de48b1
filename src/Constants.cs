/// <summary>
/// The level being played: selectedLevel as the player chose it (0-based), newLevelOrder as the
/// index of its mission in QuestSystem.AllLevels.
/// </summary>
public static class Constants
{
    public static int selectedLevel;
    public static int newLevelOrder;
}
