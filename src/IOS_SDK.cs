/*
 * Unity singleton component that connects the game to the ZYTools and ZYAdAggregate components
 * required on the same GameObject. Awake publishes the instance and keeps it across scene loads.
 * Start then attaches handlers to both components' events, initialises them with the serialized
 * keys, and starts Umeng analytics. Remote parameters arrive through kOnGetParamBack and overwrite
 * static tuning values in BelroVexParameter and GameDefine. Ad callbacks are routed by zone name:
 * a splash ad holds TimeScale.HangUp while it shows, received interstitial and video ads set ready
 * flags, and a completed video reports success through VideoFinsh, which ShowVideo also calls
 * directly.
 */
using System;
using System.Globalization;
using UnityEngine;

[RequireComponent(typeof(ZYTools))]
[RequireComponent(typeof(ZYAdAggregate))]
public class IOS_SDK : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance is null until an IOS_SDK has awoken. A second instance's
    /// Awake replaces the reference.
    /// </summary>
    private static IOS_SDK instance;

    [SerializeField]
    private ZYTools zyTools;
    [SerializeField]
    private ZYAdAggregate zyAdAggregate;
    [SerializeField]
    private string zyKey;
    [SerializeField]
    private string umengKey;
    [SerializeField]
    private string appID;

    /// <summary>
    /// Zone names passed to the ad component and compared against the zoneName of each ad event.
    /// They are const so that ZyAd_KAdReceivedEvent can use them as switch labels.
    /// </summary>
    private const string banner = "banner";
    private const string interstitial = "插屏";
    private const string video = "视频";
    private const string splash = "开屏";

    private Action onRateSuccess;
    /// <summary>
    /// Holds the latest non-null callback given to ShowVideo. It stays set after being invoked, so
    /// a later VideoFinsh calls it again.
    /// </summary>
    private Action<bool> onVideoFinish;
    private bool isVideoReady;
    private bool isInterstitialReady;

    private string RateTitleCN = "玩的开心吗？";
    private string RateTextCN = "给我们一个评价吧，祝你好运！\n";
    private string RateYesButCN = "现在就去";
    private string RateNoButCN = "以后再说";
    private string RateSuccButCN = "感谢您的评价";

    [HideInInspector]
    public int ShowVideo_Over = -1;

    private IOS_SDK()
    {

    }

    public static IOS_SDK Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        // Keeps this object, its event subscriptions and the Instance reference alive across scene
        // loads.
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    /// <summary>
    /// 视频播放结束
    /// </summary>
    /// <param name="finished"></param>
    public void VideoFinsh(bool finished)
    {
        // Pause is cleared before the callback runs, so the callback sees the game unpaused. This
        // method is reached from a completed video zone and directly from ShowVideo.
        TimeScale.Pasue = false;
        if (onVideoFinish != null)
        {
            onVideoFinish(finished);
        }
    }

    /// <summary>
    /// Stored in PlayerPrefs as 1 or 0. The setter saves at once, so the flag persists even if the
    /// app quits right after it is set.
    /// </summary>
    private bool Evaluated
    {
        get
        {
            return PlayerPrefs.GetInt("SDK_Evaluated", 0) > 0;
        }
        set
        {
            PlayerPrefs.SetInt("SDK_Evaluated", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    private void Start()
    {
        // Handlers are attached before Init so that callbacks raised once initialisation starts
        // reach them.
        zyTools.kOnGetParamBack += OnGetParamSuccess;
        zyTools.kOnRateBlock += OnRateSuccess;
        zyTools.Init(zyKey, "iOS", appID);
        zyTools.InitAdsdk();
        Debug.LogWarning("正在初始化ZYSDK");

        zyAdAggregate.kRefreshRemoteConfigSucccessEvent += ZyAd_KRefreshRemoteConfigSucccessEvent;
        zyAdAggregate.kRefreshRemoteConfigFailedEvent += ZyAd_KRefreshRemoteConfigFailedEvent;
        zyAdAggregate.kAdDisplayEvent += ZyAd_KAdDisplayEvent;
        zyAdAggregate.kAdCompleteEvent += ZyAd_KAdCompleteEvent;
        zyAdAggregate.kAdRequestEvent += ZyAd_KAdRequestEvent;
        zyAdAggregate.kAdSkippedEvent += ZyAd_KAdSkippedEvent;
        zyAdAggregate.kAdReceivedEvent += ZyAd_KAdReceivedEvent;
        zyAdAggregate.kAdFailToReceiveEvent += ZyAd_KAdFailToReceiveEvent;
        zyAdAggregate.kAdClickEvent += ZyAd_KAdClickEvent;
        zyAdAggregate.Init(zyKey);

        // Ad zones are set up only inside the remote-config success and failure handlers. When
        // LoginTimes is 2 or less, this component requests no config and so initialises no banner,
        // interstitial or video zone.
        if (PlayerInfo.Instance().LoginTimes > 2)
        {
            zyAdAggregate.RefreshRemoteConfigs(new ZYAdAggregate.ZYAGAdZoneType[]
            {
                ZYAdAggregate.ZYAGAdZoneType.Splash,
                ZYAdAggregate.ZYAGAdZoneType.Banner,
                ZYAdAggregate.ZYAGAdZoneType.Interstitial,
                ZYAdAggregate.ZYAGAdZoneType.Video
            });
        }

        Umeng.Analytics.StartWithAppKeyAndChannelId(umengKey, "App Store");
    }

    private void Update()
    {

    }

    private void OnDestroy()
    {
        // Detaches the same nine ad handlers that Start attached, one for each += there.
        zyAdAggregate.kRefreshRemoteConfigFailedEvent -= ZyAd_KRefreshRemoteConfigFailedEvent;
        zyAdAggregate.kRefreshRemoteConfigSucccessEvent -= ZyAd_KRefreshRemoteConfigSucccessEvent;
        zyAdAggregate.kAdDisplayEvent -= ZyAd_KAdDisplayEvent;
        zyAdAggregate.kAdCompleteEvent -= ZyAd_KAdCompleteEvent;
        zyAdAggregate.kAdRequestEvent -= ZyAd_KAdRequestEvent;
        zyAdAggregate.kAdSkippedEvent -= ZyAd_KAdSkippedEvent;
        zyAdAggregate.kAdReceivedEvent -= ZyAd_KAdReceivedEvent;
        zyAdAggregate.kAdFailToReceiveEvent -= ZyAd_KAdFailToReceiveEvent;
        zyAdAggregate.kAdClickEvent -= ZyAd_KAdClickEvent;
    }

    #region 在线参数

    private void OnGetParamSuccess(string msg)
    {
        // msg is only logged here; the values themselves are read afresh through GetParamOf.
        try
        {
            Debug.LogWarning("在线参数成功：" + msg);
            GetParam();
        }
        catch
        {
            Debug.LogWarning("在线参数失败");
        }
    }

    private void GetParam()
    {
        try
        {
            // An empty string means the key is absent, and the current value stays. A value that
            // fails to parse throws to the catch below, which skips every key after it. For
            // example, a bad UpgradeClickCD leaves all the timing and wave-index keys that follow
            // unchanged.
            if (zyTools.GetParamOf("ShowVideo_Over") != string.Empty)
            {
                ShowVideo_Over = int.Parse(zyTools.GetParamOf("ShowVideo_Over"));
            }
            if (zyTools.GetParamOf("CrystalOutputCountAdd") != string.Empty)
            {
                BelroVexParameter.CrystalOutputCountAdd = int.Parse(zyTools.GetParamOf("CrystalOutputCountAdd"));
            }
            if (zyTools.GetParamOf("CrystalOutputSpeedRate") != string.Empty)
            {
                // InvariantCulture makes a value such as 1.5 parse the same on devices whose
                // locale uses a decimal comma. The integer keys use plain int.Parse.
                BelroVexParameter.CrystalOutputSpeedRate = float.Parse(zyTools.GetParamOf("CrystalOutputSpeedRate"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("AllSkillUnlockTimeRate") != string.Empty)
            {
                BelroVexParameter.AllSkillUnlockTimeRate = float.Parse(zyTools.GetParamOf("AllSkillUnlockTimeRate"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("AllSkillUnlockCostRate") != string.Empty)
            {
                BelroVexParameter.AllSkillUnlockCostRate = float.Parse(zyTools.GetParamOf("AllSkillUnlockCostRate"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("EveryDayCrystalGiftRate") != string.Empty)
            {
                BelroVexParameter.EveryDayCrystalGiftRate = float.Parse(zyTools.GetParamOf("EveryDayCrystalGiftRate"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("UpgradeClickCD") != string.Empty)
            {
                GameDefine.UpgradeClickCD = float.Parse(zyTools.GetParamOf("UpgradeClickCD"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("GameDefaultAddSpeedMultiple") != string.Empty)
            {
                GameDefine.GameDefaultAddSpeedMultiple = float.Parse(zyTools.GetParamOf("GameDefaultAddSpeedMultiple"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("MountainSpeedMultiple") != string.Empty)
            {
                GameDefine.MountainSpeedMultiple = int.Parse(zyTools.GetParamOf("MountainSpeedMultiple"));
            }
            if (zyTools.GetParamOf("ParaDropTimeMin") != string.Empty)
            {
                GameDefine.ParaDropTimeMin = float.Parse(zyTools.GetParamOf("ParaDropTimeMin"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("ParaDropTimeMax") != string.Empty)
            {
                GameDefine.ParaDropTimeMax = float.Parse(zyTools.GetParamOf("ParaDropTimeMax"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("AngerDuringTime") != string.Empty)
            {
                GameDefine.AngerDuringTime = float.Parse(zyTools.GetParamOf("AngerDuringTime"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("AngerCoolDownTime") != string.Empty)
            {
                GameDefine.AngerCoolDownTime = float.Parse(zyTools.GetParamOf("AngerCoolDownTime"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("MountainDuringTime") != string.Empty)
            {
                GameDefine.MountainDuringTime = float.Parse(zyTools.GetParamOf("MountainDuringTime"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("MountainAddSpeedDuringTime") != string.Empty)
            {
                // The remote key name differs from the field it sets: MountainAddSpeedDuringTime
                // feeds MountainAllDuringTime.
                GameDefine.MountainAllDuringTime = float.Parse(zyTools.GetParamOf("MountainAddSpeedDuringTime"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("MountainAddSpeedCoolDownTime") != string.Empty)
            {
                // Likewise, MountainAddSpeedCoolDownTime feeds MountainsingleDutingTime.
                GameDefine.MountainsingleDutingTime = float.Parse(zyTools.GetParamOf("MountainAddSpeedCoolDownTime"), CultureInfo.InvariantCulture);
            }
            if (zyTools.GetParamOf("UnlockMountainAddSpeedWaveIndex") != string.Empty)
            {
                GameDefine.UnlockMountainAddSpeedWaveIndex = int.Parse(zyTools.GetParamOf("UnlockMountainAddSpeedWaveIndex"));
            }
            if (zyTools.GetParamOf("UnlockAngerWaveIndex") != string.Empty)
            {
                GameDefine.UnlockAngerWaveIndex = int.Parse(zyTools.GetParamOf("UnlockAngerWaveIndex"));
            }
            if (zyTools.GetParamOf("UnlockParaDropWaveIndex") != string.Empty)
            {
                GameDefine.UnlockParaDropWaveIndex = int.Parse(zyTools.GetParamOf("UnlockParaDropWaveIndex"));
            }
            if (zyTools.GetParamOf("UnlockRebornWaveIndex") != string.Empty)
            {
                GameDefine.UnlockRebornWaveIndex = int.Parse(zyTools.GetParamOf("UnlockRebornWaveIndex"));
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("在线参数异常: " + e);
        }
    }

    #endregion

    private void OnRateSuccess()
    {
        if (onRateSuccess != null)
        {
            onRateSuccess();
        }
    }

    #region 广告回调

    private void ZyAd_KRefreshRemoteConfigSucccessEvent()
    {
        Debug.LogWarning("聚合配置获取成功");
        // Success and failure run the same setup, so the three zones are initialised whether or
        // not the remote config arrived, and the banner starts hidden.
        zyAdAggregate.InitBanner(banner);
        zyAdAggregate.InitInterstitial(interstitial);
        zyAdAggregate.InitVideo(video);
        zyAdAggregate.HideBanner(banner);
    }

    private void ZyAd_KRefreshRemoteConfigFailedEvent(string errorMessage)
    {
        Debug.LogWarning("聚合配置获取失败");
        zyAdAggregate.InitBanner(banner);
        zyAdAggregate.InitInterstitial(interstitial);
        zyAdAggregate.InitVideo(video);
        zyAdAggregate.HideBanner(banner);
    }

    private void ZyAd_KAdDisplayEvent(string zoneName)
    {
        // The HangUp set here for a splash ad is cleared by the complete and skipped handlers.
        if (zoneName.Equals(splash))
        {
            TimeScale.HangUp = true;
        }
        Debug.LogWarning(zoneName);
    }

    private void ZyAd_KAdCompleteEvent(string zoneName)
    {
        Debug.LogWarning("广告展示完成： " + zoneName);
        // Only the video zone reports a finished reward. Other completions are just logged, except
        // that a splash releases HangUp.
        if (zoneName.Equals(video))
        {
            VideoFinsh(true);
        }
        if (zoneName.Equals(splash))
        {
            TimeScale.HangUp = false;
        }
    }

    private void ZyAd_KAdRequestEvent(string zoneName)
    {
        Debug.LogWarning(zoneName);
    }

    private void ZyAd_KAdSkippedEvent(string zoneName)
    {
        // A skipped video shows a message but does not call VideoFinsh, so this handler neither
        // invokes onVideoFinish nor clears TimeScale.Pasue.
        if (zoneName.Equals(video))
        {
            ProtogenesisSDK.Instance.ShowMessage("广告展示被跳过");
        }
        if (zoneName.Equals(splash))
        {
            TimeScale.HangUp = false;
        }
    }

    private void ZyAd_KAdReceivedEvent(string zoneName)
    {
        Debug.LogWarning("获取" + zoneName + "广告成功");
        // Only interstitial and video zones have ready flags; banner and splash fall through to
        // default.
        switch (zoneName)
        {
            case interstitial:
                isInterstitialReady = true;
                break;
            case video:
                isVideoReady = true;
                break;
            default:
                break;
        }
    }

    private void ZyAd_KAdFailToReceiveEvent(string zoneName)
    {
        Debug.LogWarning("获取" + zoneName + "广告失败");
    }

    private void ZyAd_KAdClickEvent(string zoneName)
    {
        Debug.LogWarning(zoneName);
    }

    #endregion

    #region 广告展示

    public void ShowBanner()
    {

    }

    public void HideBanner()
    {

    }

    public void ShowInterstitial()
    {

    }

    /// <summary>
    /// 展示视频
    /// </summary>
    /// <param name="videoCallBack"></param>
    public void ShowVideo(Action<bool> videoCallBack)
    {
        // A null argument keeps whatever callback was stored before.
        if (videoCallBack != null)
        {
            onVideoFinish = videoCallBack;
        }
        Debug.Log("展示视频");
        // Completion is reported at once as true, without checking isVideoReady or showing an ad
        // zone.
        VideoFinsh(true);
    }

    private void ShowVideoFailInfo()
    {
        // IsNetworking chooses between the not-ready message and the connection-failure message.
        if (IsNetworking())
        {
            ProtogenesisSDK.Instance.ShowMessage("视频还没有准备好");
        }
        else
        {
            ProtogenesisSDK.Instance.ShowMessage("网络连接失败");
        }
    }

    #endregion

    /// <summary>
    /// 当前是否有网络
    /// </summary>
    /// <returns></returns>
    public bool IsNetworking()
    {
        // Carrier data and local network count as online; NotReachable and any other value return
        // false.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Debug.Log("当前为运行商网络（2g、3g、4g）");
            return true;
        }
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Debug.Log("当前为Wifi网络");
            return true;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没有连接网络");
            return false;
        }
        return false;
    }

    public void FeedBack(bool isRate)
    {
        ZYFeedback.ShowFeedback();
    }

    public void Rate()
    {

    }

    private void CancelRate()
    {
        UIManager.Instance.CloseUI("UI_Rate");
    }

    private void GoRate()
    {
        Debug.Log("评论");
        // RateWithUrl receives the thank-you button text as its argument.
        zyTools.RateWithUrl(RateSuccButCN);
    }
}
