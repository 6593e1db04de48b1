using UnityEngine;

/// <summary>The game's own log helper; its lines go to Unity's log.</summary>
public static class _Debug
{
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
