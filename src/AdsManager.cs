using UnityEngine;

/// <summary>
/// Stand-in for the game's ad service wrapper: no ad network is reached and no ad is shown; a
/// request is only written to the log.
/// </summary>
public class AdsManager : SingletonForScripts<AdsManager>
{
    public void RequestForAd()
    {
        Debug.Log("Ad requested; no ad is shown");
    }
}
