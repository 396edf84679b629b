// Stand-in for the ZY vendor SDK's ZYAdAggregate component (ad mediation) and ZYFeedback, headless.
using System;
using UnityEngine;

/// <summary>
/// Headless stand-in: every call is logged as one Debug.Log line; no ad is shown, no remote
/// config is fetched and none of the events ever fires.
/// </summary>
public class ZYAdAggregate : MonoBehaviour
{
    public enum ZYAGAdZoneType
    {
        Splash,
        Banner,
        Interstitial,
        Video
    }

    // The name is spelt as the callers spell it.
    public event Action kRefreshRemoteConfigSucccessEvent;
    public event Action<string> kRefreshRemoteConfigFailedEvent;
    public event Action<string> kAdDisplayEvent;
    public event Action<string> kAdCompleteEvent;
    public event Action<string> kAdRequestEvent;
    public event Action<string> kAdSkippedEvent;
    public event Action<string> kAdReceivedEvent;
    public event Action<string> kAdFailToReceiveEvent;
    public event Action<string> kAdClickEvent;

    public void Init(string appKey)
    {
        Debug.Log("ZYAdAggregate.Init(" + appKey + ")");
    }

    public void RefreshRemoteConfigs(ZYAGAdZoneType[] zoneTypes)
    {
        string list = zoneTypes == null ? "null" : string.Join(", ", zoneTypes);
        Debug.Log("ZYAdAggregate.RefreshRemoteConfigs(" + list + ")");
    }

    public void InitBanner(string zoneName)
    {
        Debug.Log("ZYAdAggregate.InitBanner(" + zoneName + ")");
    }

    public void InitInterstitial(string zoneName)
    {
        Debug.Log("ZYAdAggregate.InitInterstitial(" + zoneName + ")");
    }

    public void InitVideo(string zoneName)
    {
        Debug.Log("ZYAdAggregate.InitVideo(" + zoneName + ")");
    }

    public void HideBanner(string zoneName)
    {
        Debug.Log("ZYAdAggregate.HideBanner(" + zoneName + ")");
    }
}

/// <summary>Headless stand-in: showing the feedback page is only logged.</summary>
public static class ZYFeedback
{
    public static void ShowFeedback()
    {
        Debug.Log("ZYFeedback.ShowFeedback()");
    }
}
