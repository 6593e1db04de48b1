using UnityEngine;

/// <summary>
/// Stand-in for the game's analytics service wrapper: no service is reached; each design event
/// is written to the log.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
    public void LogDesignEvent(string eventName)
    {
        Debug.Log("Design event: " + eventName);
    }
}
