// Stand-in for the ZY vendor SDK's ZYTools component (remote parameters, ad init, rating), headless.
using System;
using UnityEngine;

/// <summary>
/// Headless stand-in: there are no remote parameters (GetParamOf gives ""), every call is logged
/// as one Debug.Log line, and none of the events ever fires.
/// </summary>
public class ZYTools : MonoBehaviour
{
    public event Action<string> kOnGetParamBack;
    public event Action<string> kOnGetParamError;
    public event Action kOnRateBlock;

    /// <summary>No remote parameters exist here, so every key answers "".</summary>
    public string GetParamOf(string key)
    {
        return "";
    }

    public void Init(string appKey, string platform, string appId)
    {
        Debug.Log("ZYTools.Init(" + appKey + ", " + platform + ", " + appId + ")");
    }

    public void InitAdsdk()
    {
        Debug.Log("ZYTools.InitAdsdk()");
    }

    public void RateWithTip(string title, string text, string yesButton, string noButton, string successButton)
    {
        Debug.Log("ZYTools.RateWithTip(" + title + ", " + text + ", " + yesButton + ", " + noButton + ", " + successButton + ")");
    }

    public void RateWithUrl(string successMessage)
    {
        Debug.Log("ZYTools.RateWithUrl(" + successMessage + ")");
    }
}
