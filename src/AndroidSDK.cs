/*
 * Connects the game to an Android activity and to the ZYTools component: it forwards pay, login,
 * quit, ad, toast and analytics requests to the current activity through AndroidJavaClass, and
 * receives string results back through public one-argument callback methods. Online parameters
 * arrive through ZYTools events and overwrite the static switches and texts here, so ad requests
 * only reach the activity when their switch string equals "1". Each result waits in a single
 * callback field that the next request replaces; most of these fields are cleared once they have
 * been answered. PlayerPrefs keeps the first start time, total run time, the rating flag and a
 * countdown across launches. Instance is set in Awake, and the static properties read it, so they
 * must not be used before then.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// 注意脚本执行顺序
[RequireComponent(typeof(ZYTools))]
public class AndroidSDK : MonoBehaviour
{
    // 单例
    private static AndroidSDK _instance;

    // 聚合组件
    public ZYTools zyTools;
    // 获取广告的密钥
    public string zyKey;

    // 是否成功展示banner广告
    bool banner_succ;
    // 是否成功展示插屏广告
    bool Interstitial_succ;
    // 是否加载了视频广告并且有视频广告可播放
    [System.NonSerialized]
    public bool videoLoadAd;
    // 记录广告观看情况的回调
    public AndroidSDKGameEvent<string> PayEvent;
    // 得到插屏广告是否点击的结果回调
    public AndroidSDKGameEvent<bool> onAdByCallBack;
    // 得到广告是否播放的结果回调
    public AndroidSDKGameEvent<bool> onVideoAdCallBack;
    // 成功评价回调
    public AndroidSDKGameEvent<bool> onRateSuccess;

    /// <summary>
    /// Set from the "ShowVideo_Over" online parameter and left at -1 when that parameter is absent;
    /// it is only read and written by code outside this class.
    /// </summary>
    [HideInInspector]
    // 时段控制
    public int ShowVideo_Over = -1;

    // 计时计数相关
    System.DateTime start;

    /// <summary>
    /// 设置游戏参数回调
    /// 用途：设置A/B测
    /// </summary>
    public AndroidSDKGameEvent AddParamCallBack;
    // 游戏场次
    public static int TheGameSession = 0;

    /// <summary>
    /// Public and set to true here; no method in this class reads or changes it.
    /// </summary>
    public bool isPause = true;

    /// <summary>
    /// Returns the component most recently set in Awake; it is null until some instance has
    /// awakened.
    /// </summary>
    public static AndroidSDK Instance
    {
        get
        {
            return _instance;
        }
    }

    // Banner
    private float bannernexttime = 10f;

    // 角标
    [System.NonSerialized]
    public bool if_timing = false;
    /// <summary>
    /// Counts seconds between countdown ticks in Update_ThreeMinutes; it is reset to 0 after each
    /// tick.
    /// </summary>
    float nexttime = 0;
    /// <summary>
    /// Length of the countdown in seconds. It is used when no saved "timing" exists and each time
    /// the countdown restarts after reaching zero.
    /// </summary>
    [System.NonSerialized]
    public int starttime;
    /// <summary>
    /// Remaining seconds of the countdown. It is loaded from PlayerPrefs on resume, decremented in
    /// Update_ThreeMinutes, saved on pause and quit, and formatted by ShowTime.
    /// </summary>
    int timing;
    /// <summary>
    /// Backing value for the static FirstStartTime property, refreshed from PlayerPrefs whenever
    /// that property is read.
    /// </summary>
    string firstStartTime;
    /// <summary>
    /// Backing value for RunTime. The PlayerPrefs copy takes precedence on every read.
    /// </summary>
    int runTime;
    // 当天评价弹出次数
    int rateCountOnDay;
    /// <summary>
    /// Backing value for IsRated; once true, the setter never turns it back to false.
    /// </summary>
    bool isRated;
    /// <summary>
    /// The CN texts are used when IsTranslate reports a Chinese system language; GetParam can
    /// replace any of them with a non-empty online value.
    /// </summary>
    public static string RateTitleCN = "玩的开心吗？";
    public static string RateTextCN = "给我们一个评价吧，祝你好运！\n";
    public static string RateYesButCN = "现在就去";
    public static string RateNoButCN = "以后再说";
    public static string RateSuccButCN = "感谢您的评价";
    //英文
    public static string RateTitleEN = "RATE US！";
    /// <summary>
    /// The EN texts are the ones Rate shows for every non-Chinese system language.
    /// </summary>
    public static string RateTextEN = "Please give us a review.And good luck！\n";
    public static string RateYesButEN = "GO";
    public static string RateNoButEN = "No";
    public static string RateSuccButEN = "Thank you for your comment.";

    // 时间间隔
    public static string TIME_INTERVAL = "30";
    // 评价次数
    public static string RateNumber = "3";
    // BANNER
    public static string BANNER = "0";
    // 插屏
    public static string INTERSTITIAL = "0";
    // VIDEO
    public static string VIDEO = "0";
    //时间范围
    public static string TIME_RANGE = "0-24";
    // 插屏次数
    public static string InterstitialNumber = "-1";
    // NATIVE
    public static string NATIVE = "0";
    // 视频播放完毕后的提示信息
    public static string TOASTTEXT = "请阅读广告信息";
    // 视频播放完毕后默认的获得金币数量
    public static string GETGOLD = "500";

    // 插屏初始化的默认值：渠道控制
    public static string ProvinceControl = "北京市,上海市,深圳市,广州市";

    /// <summary>
    /// Removes the success and rate handlers that Awake added, so a destroyed component is no
    /// longer called by ZYTools.
    /// </summary>
    private void OnDestroy()
    {
        zyTools.kOnGetParamBack -= OnGetParamSuccess;
        zyTools.kOnRateBlock -= OnRateSuccess;
    }

    /// <summary>
    /// Only logs the error. The static defaults stay as they were, so ads keep their default "0"
    /// switches until a successful fetch.
    /// </summary>
    void OnGetParamError(string errorMessage)
    {
        Debug.Log("在线参数错误：" + errorMessage);
    }
    /// <summary>
    /// Every successful online-parameter delivery runs GetParam again, which re-applies each
    /// non-empty value over the current ones.
    /// </summary>
    void OnGetParamSuccess(string msg)
    {
        Debug.Log("在线参数：" + msg);
        GetParam();
    }
    //首次评价回调
    void OnRateSuccess()
    {
        RateSuccess();
    }
    /// <summary>
    /// Order matters here. _instance is set first because the FirstStartTime setter writes through
    /// Instance. DontDestroyOnLoad keeps the component across scene loads. ZYTools is initialised
    /// with the key before its ad SDK, and only after that are the three handlers subscribed.
    /// RequireComponent guarantees the GetComponent fallback finds a ZYTools component.
    /// </summary>
    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(this);
        // The setter stores this only when no "FirstStartTime" key exists yet, so the first
        // launch's time is kept forever. That first launch also sets if_timing to true.
        FirstStartTime = System.DateTime.Now.ToString(CultureInfo.InvariantCulture);
        if (zyTools == null)
        {
            zyTools = GetComponent<ZYTools>();
        }
        // The "android" platform string and the empty third argument are passed to ZYTools as they
        // stand.
        zyTools.Init(zyKey, "android", string.Empty);
        zyTools.InitAdsdk();
        // 在线参数获取成功的回调
        zyTools.kOnGetParamBack += this.OnGetParamSuccess;
        // kOnRateBlock leads through OnRateSuccess to RateSuccess, which marks the game as rated
        // and answers any waiting Rate caller.
        zyTools.kOnRateBlock += this.OnRateSuccess;
        zyTools.kOnGetParamError += this.OnGetParamError;
    }

    // Use this for initialization
    void Start()
    {
        // 客户端打开的一瞬调用登录接口
        AndroidSDK.Instance.CAll_Login();
    }

    /// <summary>
    /// Runs every frame. On Escape or Back it asks the activity to quit (the activity answers
    /// through AppQuit), and then it retries the video ad preload.
    /// </summary>
    void Update()
    {
        if (ClickBack())
        {
            CAll_AppQuit();
        }
        UpdateInitVideoAd();
    }

    /// <summary>
    /// Saves run time and countdown state when the app goes to the background, and reloads them
    /// when it comes back.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        //切入后台
        if (pause)
        {
            // Adds the whole minutes since the last resume, and then saves the countdown state.
            RunTime += (int)(DateTime.Now - start).TotalMinutes;
            // SetTiming persists both the countdown and the if_timing flag, so the foreground
            // branch can restore them.
            SetTiming(timing);
        }
        else//切入前台
        {
            // A missing "if_timing" key counts as false; stored 1 means true.
            if_timing = PlayerPrefs.HasKey("if_timing") ? (PlayerPrefs.GetInt("if_timing")==1? true:false) : false;
            // Falls back to starttime when no countdown has been saved yet.
            timing = GetTiming();
            // Restarts the minute measurement, so background time is not added to RunTime at the
            // next pause.
            start = DateTime.Now;
        }
    }

    /// <summary>
    /// Does the same bookkeeping as a pause. The cast truncates, so a 90-second session adds 1
    /// minute.
    /// </summary>
    private void OnApplicationQuit()
    {
        RunTime += (int)(DateTime.Now - start).TotalMinutes;
        SetTiming(timing);
    }

    #region 游戏内唤起SDK接口
    /// <summary>
    /// 支付的接口，这个方法带了支付方式。其中支付方式为 G- 支付宝、U- 微信、Q-QQ 如果不传微信支付宝和QQ其中的无则该支付方式
    /// 不可启用
    /// </summary>
    /// <param name="money">支付的金额</param>
    /// <param name="verification">点击支付的时候返回给游戏的验证信息</param>
    /// <param name="productid">计费点</param>
    /// <param name="paytype">允许的计费方式</param>
    /// <param name="PayCallBack">支付结果的回调</param>
    public void Call_Pay(string money, string verification, string productid, string paytype,AndroidSDKGameEvent<string> PayCallBack)
    {
        // Each Call_Pay overload replaces PayEvent only with a non-null callback, so passing null
        // leaves the earlier handler to receive this payment's result.
        try
        {
            if(PayCallBack!=null)
            {
                PayEvent = PayCallBack;
            }
            // com.unity3d.player.UnityPlayer.currentActivity is the running Unity activity, and
            // every bridge call in this class is made as a method call on it by name.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Sends the allowed payment types string to the activity's four-argument Pay.
            jo.Call("Pay", money, verification, productid, paytype);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 支付的接口
    /// </summary>
    /// <param name="money">支付的金额</param>
    /// <param name="verification">点击支付的时候返回给游戏的验证信息</param>
    /// <param name="productid">计费点</param>
    /// <param name="PayCallBack">支付结果的回调</param>
    public void Call_Pay(string money, string verification, string productid, AndroidSDKGameEvent<string> PayCallBack)
    {
        try
        {
            if (PayCallBack != null)
            {
                PayEvent = PayCallBack;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // This overload sends no payment-type argument, so the activity's three-argument Pay
            // is chosen.
            jo.Call("Pay", money, verification, productid);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 支付的接口，这个方法最简单，只有支付金额和支付验证参数
    /// </summary>
    /// <param name="money">支付金额</param>
    /// <param name="verification">点击支付的时候返回给游戏的验证信息</param>
    /// <param name="PayCallBack">支付结果的回调</param>
    public void Call_Pay(string money, string verification, AndroidSDKGameEvent<string> PayCallBack)
    {
        try
        {
            if (PayCallBack != null)
            {
                PayEvent = PayCallBack;
            }
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Language yields "ChineseTraditional" only for that system language; every other
            // language, English included, gets the simplified text.
            if(Language== "ChineseTraditional")
            {
                // The third argument here is a fixed failure message in the chosen script, not a
                // product id.
                jo.Call("Pay", money, verification, "支付失敗");
            }
            else
            {
                jo.Call("Pay", money, verification, "支付失败");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 登录
    /// </summary>
    public void CAll_Login()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Start calls this once at launch.
            jo.Call("Login");
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 游戏退出的接口
    /// </summary>
    public void CAll_AppQuit()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("AppQuit");
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 展示Banner广告，游戏UI界面，Banner是一直在底部显示的。通过initData拿到BANNER开启关闭参数，
    /// 如果是关闭的状态下调用此方法是没用的
    /// </summary>
    public void CAll_ShowBannerAd()
    {
        try
        {
            // BANNER is "0" until an online "Banner" value arrives, so calls made before then do
            // nothing apart from this log.
            Debug.Log("FENVIVIK_Banner: " + BANNER);
            if (BANNER.Equals("1"))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("ShowBannerAd");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 销毁Banner
    /// </summary>
    public void CAll_DestroyBannerAd()
    {
        try
        {
            // Uses the same switch as showing, so a banner shown while the switch was "1" is not
            // destroyed if the switch later changes.
            if (BANNER.Equals("1"))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("DestroyBannerAd");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// SDK回调该方法，展示插屏广告
    /// </summary>
    /// <param name="str"></param>
    public void InterstitialShow(string str)
    {
        // The activity reports the interstitial state here. Only "1" counts as shown, and while it
        // is true CAll_ShowInterstitialAd refuses new requests.
        Interstitial_succ = "1".Equals(str);
        Debug.Log("log_: 插屏是否调用: " + Interstitial_succ);
    }

    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void CAll_ShowInterstitialAd(AndroidSDKGameEvent<bool> interstitialAdByCallBack)
    {
        // Every non-blocked caller gets exactly one answer: from the activity through
        // OnInterstitialAdClick, or at once when the switch is off. A call without a callback gets
        // none.
        Debug.Log("log_:" + Interstitial_succ);
        // While the SDK reports an interstitial as shown, further requests return here, and a
        // waiting caller is answered at once with false.
        if (Interstitial_succ) { 
            if (interstitialAdByCallBack != null) interstitialAdByCallBack.Invoke(false);
            return;
        }

        try
        {
            if (interstitialAdByCallBack != null)
            {
                // This is stored before the switch check, so the off-switch path below can answer
                // it through OnInterstitialAdClick.
                onAdByCallBack = interstitialAdByCallBack;
            }
            if (INTERSTITIAL.Equals("1"))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (interstitialAdByCallBack == null)
                {
                    Debug.Log("插屏回调为空");
                    // The second argument tells the activity whether a callback is waiting: "0"
                    // here, "1" below.
                    jo.Call("ShowInterstitialAd", "0");
                }
                else
                {
                    Debug.Log("插屏回调执行");
                    onAdByCallBack = interstitialAdByCallBack;
                    jo.Call("ShowInterstitialAd", "1");
                }
            }
            else
            {
                // With interstitials off, a waiting caller is answered false right away, and
                // OnInterstitialAdClick clears the stored callback.
                if (interstitialAdByCallBack != null) OnInterstitialAdClick("0");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// 开屏广告
    /// </summary>
    public void CAll_ShowOpenAd()
    {
        try
        {
            
                // Unlike the other ad calls, no online switch gates the splash request.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("ShowSplash");
            
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 显示原生广告
    /// </summary>
    public void CAll_ShowNativeAd()
    {
        try
        {
            // All three native calls use the single NATIVE switch, so show and destroy stay paired
            // only while it is unchanged.
            if (NATIVE.Equals("1"))
            {
                Debug.Log("开启原生广告");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("ShowNative");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 关闭原生广告
    /// </summary>
    public void CAll_DestroyNativeAd()
    {
        try
        {
            if (NATIVE.Equals("1"))
            {
                Debug.Log("关闭原生广告");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("DestroyNative");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 显示原生插播广告
    /// </summary>
    public void CAll_ShowNativeInterstitialAd()
    {
        try
        {
            if (NATIVE.Equals("1"))
            {
                Debug.Log("开启原生广告");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("ShowNativeInterstitialAd");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 展示视频广告
    /// </summary>
    /// <param name="videoAdByCallBack">playFinish为1时，代表看完广告调用方法方法</param>
    public void CAll_ShowVideoAd(AndroidSDKGameEvent<bool> videoAdByCallBack)
    {
        try
        {
            if (videoAdByCallBack != null)
            {
                // If VIDEO is not "1", the callback is stored but the activity is never asked, so
                // it stays pending until an OnVideoAdCallBack arrives or a later request replaces
                // it.
                onVideoAdCallBack = videoAdByCallBack;
            }
            if (VIDEO.Equals("1"))
            {
                Debug.LogError("视频开启");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("ShowVideoAd");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Asks the activity to load a video only while the switch is on and nothing is loaded yet.
    /// VideoInitSucc reports the outcome back.
    /// </summary>
    private void Call_InitVideoAd()
    {
        try
        {
            if (VIDEO.Equals("1") && !videoLoadAd)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("InitVideoAd");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Used for the video and interstitial tips below; text is passed through unchanged.
    /// </summary>
    public void ShowToast(string text)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowToast", text);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// GetParam calls this with the "ProvinceControl" online value. Unlike the other bridge calls
    /// it has no try/catch, so an exception propagates into GetParam's handler.
    /// </summary>
    public void Call_ZyADInit( string city )
    {
        Debug.Log("初始化聚合广告");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ZYADInit", city );
    }
    #endregion

    #region 提供给SDK的回调

    /// <summary>
    /// 游戏退出
    /// </summary>
    /// <param name="str"></param>
    public void AppQuit(string str)
    {
        // The activity calls this after CAll_AppQuit; the string argument is ignored.
        Application.Quit();
    }

    /// <summary>
    /// 提供给SDK的回调
    /// </summary>
    public void PayCallBack(string succ)
    {
        // PayEvent is not cleared after invoking, so later pay results go to the same handler
        // until another non-null callback replaces it.
        Debug.Log("checkPay: 回调是否null: " + PayEvent);
        if (PayEvent != null)
        {
            Debug.Log("checkPay: 执行回调");
            PayEvent.Invoke(succ);
        }
    }

    /// <summary>
    /// SDK得到插屏广告是否点击的结果回调
    /// </summary>
    /// <param name="click"></param>
    public void OnInterstitialAdClick(string click)
    {
        // Only "1" means clicked; any other string, including an empty one, yields false. A result
        // that arrives with no stored callback is dropped.
        if (onAdByCallBack != null)
        {
            if ("1".Equals(click))
            {
                onAdByCallBack.Invoke(true);
            }
            else
            {
                onAdByCallBack.Invoke(false);
            }
            //置空回调（为了让下一次调用时为空）
            onAdByCallBack = null;
        }
    }

    /// <summary>
    /// SDK得到广告是否播放的结果回调
    /// </summary>
    /// <param name="show"></param>
    public void OnVideoAdCallBack(string show)
    {
        // Same contract as the interstitial: "1" means the video was watched, anything else false,
        // and the callback is used once.
        if (onVideoAdCallBack != null)
        {
            if ("1".Equals(show))
            {
                onVideoAdCallBack.Invoke(true);
            }
            else
            {
                onVideoAdCallBack.Invoke(false);
            }
            //置空回调
            onVideoAdCallBack = null;
        }
    }

    /// <summary>
    /// SDK回调当前视频状态
    /// </summary>
    /// <param name="succ"></param>
    public void VideoInitSucc(string succ)
    {
        // While VIDEO is not "1", reports are ignored and videoLoadAd keeps its previous value.
        if (VIDEO.Equals("1"))
        {
            // False here makes UpdateInitVideoAd start retrying the load every videoTimeLimit
            // seconds.
            videoLoadAd = "1".Equals(succ);
        }
        Debug.Log("当前视频返回" + videoLoadAd);
    }

    #endregion

    #region 不是点击那种

    /// <summary>
    /// 弹出评价界面
    /// </summary>
    public void Rate(AndroidSDKGameEvent<bool> callback, bool proactive)
    {
        // Non-proactive calls must pass CommentWhether's time and count limits; proactive ones
        // skip it entirely, so they neither need nor use up the counter.
        try
        {
            if (!proactive && !(CommentWhether()))
            {
                // When the prompt is not due, an interstitial may be shown instead, with no
                // callback, depending on InterstitialNumber and TheGameSession; the rate callback
                // is not stored on this path.
                if (InterstitialIfShow())
                {
                    AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
                }
                return;
            }
            if (IsTranslate())
            {
                // Texts are read when the prompt opens, so online overrides from GetParam apply to
                // any prompt opened after they arrive.
                zyTools.RateWithTip(RateTitleCN, RateTextCN, RateYesButCN, RateNoButCN, RateSuccButCN);
            }
            else
            {
                zyTools.RateWithTip(RateTitleEN, RateTextEN, RateYesButEN, RateNoButEN, RateSuccButEN);
            }
            // The callback is stored after the prompt is opened. RateSuccess sets IsRated with or
            // without one.
            if (callback != null)
            {
                onRateSuccess = callback;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 评价成功回调
    /// </summary>
    public void RateSuccess()
    {
        // IsRated is set whether or not a caller is waiting for the result.
        IsRated = true;
        if(onRateSuccess!=null)
        {
            onRateSuccess.Invoke(true);//回调成功
            //置空回调（为了让下一次调用时为空）
            onRateSuccess = null;
        }
    }

    /// <summary>
    /// 时间差
    /// </summary>
    /// <param name="starttime"></param>
    /// <param name="endtime"></param>
    /// <returns></returns>
    int TDOA(System.DateTime starttime, System.DateTime endtime, _time time)
    {
        // Ticks are turned into TimeSpans so the two moments can be subtracted as spans.
        DateTime timeBegin = starttime;
        DateTime timeEnd = endtime;
        TimeSpan start = new TimeSpan(timeBegin.Ticks);

        TimeSpan end = new TimeSpan(timeEnd.Ticks);

        // Duration() makes the result independent of argument order. The switch returns the whole
        // span in the unit: 1 day 2 h 5 min gives 1 day, 26 hours or 1565 minutes.
        TimeSpan sub = start.Subtract(end).Duration();
        switch(time)
        {
            case _time.days:
                return (int)sub.TotalDays;
            case _time.housrs:
                return (int)sub.TotalHours;
            case _time.minutes:
                return (int)sub.TotalMinutes;
            case _time.seconds:
                return (int)sub.TotalSeconds;
        }
        // Only reached for an _time value outside the four cases; CommentWhether treats -1 as "no
        // prompt".
        return -1;
    }
    /// <summary>
    /// Decides whether a non-proactive rate prompt may appear. The game must not be rated yet, at
    /// least TIME_INTERVAL minutes must have passed since the first start, and fewer than
    /// RateNumber prompts may have been allowed so far. Example with the defaults "30" and "3": 45
    /// minutes after first start with a count of 0 returns true and sets the count to 1; the fourth
    /// passing check returns false.
    /// </summary>
    private bool CommentWhether()
    {
        if (!IsRated)
        {
            // FirstStartTime was stored in the invariant culture and is parsed back the same way.
            // A parse exception goes to Rate's catch, which logs it, and no prompt is shown.
            int time = TDOA(Convert.ToDateTime(FirstStartTime, CultureInfo.InvariantCulture), DateTime.Now, _time.minutes);//时间差
            int timeInterval, nuberInterval;
            // An unparsable online value falls back to 30 minutes instead of failing.
            timeInterval = int.TryParse(TIME_INTERVAL, out timeInterval) ? timeInterval : 30;//时间间隔默认30分钟
            nuberInterval = int.TryParse(RateNumber, out nuberInterval) ? nuberInterval : 3;//评价触发次数（天次）
            if (time != -1)
            {
                if(rateCountOnDay < nuberInterval && time >= timeInterval)
                {
                    // The counter lives only in this field, so it restarts at 0 with each new
                    // component instance.
                    rateCountOnDay++;
                    return true;
                }
            }
        }
        Debug.Log("评价不能展示");
        return false;
    }
    #endregion

    /// <summary>
    /// 得到在线参数
    /// </summary>
    private void GetParam()
    {
        // Each parameter is applied only when its value is non-empty. The parses throw on
        // malformed text, and the first failure skips every assignment after it; those keep their
        // earlier values and the problem is logged as a warning.
        try
        {
            if (zyTools.GetParamOf("BannerIntervalTime") != string.Empty)  // 
            { bannernexttime = float.Parse(zyTools.GetParamOf("BannerIntervalTime"), CultureInfo.InvariantCulture); }

            if (zyTools.GetParamOf("InterstitialNumber") != string.Empty)  // 
            { InterstitialNumber = zyTools.GetParamOf("InterstitialNumber"); }

            if (zyTools.GetParamOf("RateTitleCN") != string.Empty)
            RateTitleCN = zyTools.GetParamOf("RateTitleCN");

            if (zyTools.GetParamOf("RateTextCN") != string.Empty)
                RateTextCN = zyTools.GetParamOf("RateTextCN");

            if (zyTools.GetParamOf("RateYesButCN") != string.Empty)
                RateYesButCN = zyTools.GetParamOf("RateYesButCN");

            if (zyTools.GetParamOf("RateNoButCN") != string.Empty)
                RateNoButCN = zyTools.GetParamOf("RateNoButCN");

            if (zyTools.GetParamOf("RateSuccButCN") != string.Empty)
                RateSuccButCN = zyTools.GetParamOf("RateSuccButCN");

            if (zyTools.GetParamOf("RateTitleEN") != string.Empty)
                RateTitleEN = zyTools.GetParamOf("RateTitleEN");

            if (zyTools.GetParamOf("RateTextEN") != string.Empty)
                RateTextEN = zyTools.GetParamOf("RateTextEN");

            if (zyTools.GetParamOf("RateYesButEN") != string.Empty)
                RateYesButEN = zyTools.GetParamOf("RateYesButEN");

            if (zyTools.GetParamOf("RateNoButEN") != string.Empty)
                RateNoButEN = zyTools.GetParamOf("RateNoButEN");

            if (zyTools.GetParamOf("RateSuccButEN") != string.Empty)
                RateSuccButEN = zyTools.GetParamOf("RateSuccButEN");

            if (zyTools.GetParamOf("TimeInterval") != string.Empty)
                TIME_INTERVAL = zyTools.GetParamOf("TimeInterval");

            if (zyTools.GetParamOf("RateNumber") != string.Empty)
                RateNumber = zyTools.GetParamOf("RateNumber");

            if (zyTools.GetParamOf("Banner") != string.Empty)
                BANNER = zyTools.GetParamOf("Banner");

            if (zyTools.GetParamOf("Interstitial") != string.Empty)
                INTERSTITIAL = zyTools.GetParamOf("Interstitial");

            if (zyTools.GetParamOf("Video") != string.Empty)
                VIDEO = zyTools.GetParamOf("Video");

            if (zyTools.GetParamOf("TimeRange") != string.Empty)
                TIME_RANGE = zyTools.GetParamOf("TimeRange");

            if (zyTools.GetParamOf("Native") != string.Empty)
                NATIVE = zyTools.GetParamOf("Native");

            if (zyTools.GetParamOf("ToastText") != string.Empty)
                TOASTTEXT = zyTools.GetParamOf("ToastText");

            if (zyTools.GetParamOf("GetGold") != string.Empty)
                GETGOLD = zyTools.GetParamOf("GetGold");

            // 插屏初始化 : 渠道控制
            if (zyTools.GetParamOf("ProvinceControl") != string.Empty)
            {
                ProvinceControl = zyTools.GetParamOf("ProvinceControl");
                // The province list is sent to the activity each time the parameter is delivered,
                // not only the first time.
                Call_ZyADInit(ProvinceControl);
            }

            if (zyTools.GetParamOf("ShowVideo_Over") != string.Empty)
                ShowVideo_Over = int.Parse(zyTools.GetParamOf("ShowVideo_Over"));

            // From here on, the values are written into static fields of other game classes, so
            // they take effect wherever those fields are read next.
            if (zyTools.GetParamOf("CrystalOutputCountAdd") != string.Empty)
                BelroVexParameter.CrystalOutputCountAdd = int.Parse(zyTools.GetParamOf("CrystalOutputCountAdd"));

            if (zyTools.GetParamOf("CrystalOutputSpeedRate") != string.Empty)
                BelroVexParameter.CrystalOutputSpeedRate = float.Parse(zyTools.GetParamOf("CrystalOutputSpeedRate"), CultureInfo.InvariantCulture);

            if (zyTools.GetParamOf("AllSkillUnlockTimeRate") != string.Empty)
                BelroVexParameter.AllSkillUnlockTimeRate = float.Parse(zyTools.GetParamOf("AllSkillUnlockTimeRate"), CultureInfo.InvariantCulture);

            if (zyTools.GetParamOf("AllSkillUnlockCostRate") != string.Empty)
                BelroVexParameter.AllSkillUnlockCostRate = float.Parse(zyTools.GetParamOf("AllSkillUnlockCostRate"), CultureInfo.InvariantCulture);

            if (zyTools.GetParamOf("EveryDayCrystalGiftRate") != string.Empty)
                BelroVexParameter.EveryDayCrystalGiftRate = float.Parse(zyTools.GetParamOf("EveryDayCrystalGiftRate"), CultureInfo.InvariantCulture);


            if (zyTools.GetParamOf("UpgradeClickCD") != string.Empty)
                GameDefine.UpgradeClickCD = float.Parse(zyTools.GetParamOf("UpgradeClickCD"), CultureInfo.InvariantCulture);

            if (zyTools.GetParamOf("GameDefaultAddSpeedMultiple") != string.Empty)
                GameDefine.GameDefaultAddSpeedMultiple = float.Parse(zyTools.GetParamOf("GameDefaultAddSpeedMultiple"), CultureInfo.InvariantCulture);
            if (zyTools.GetParamOf("MountainSpeedMultiple") != string.Empty)
                GameDefine.MountainSpeedMultiple = int.Parse(zyTools.GetParamOf("MountainSpeedMultiple"));
            if (zyTools.GetParamOf("ParaDropTimeMin") != string.Empty)
                GameDefine.ParaDropTimeMin = float.Parse(zyTools.GetParamOf("ParaDropTimeMin"), CultureInfo.InvariantCulture);
            if (zyTools.GetParamOf("ParaDropTimeMax") != string.Empty)
                GameDefine.ParaDropTimeMax = float.Parse(zyTools.GetParamOf("ParaDropTimeMax"), CultureInfo.InvariantCulture);
            if (zyTools.GetParamOf("AngerDuringTime") != string.Empty)
                GameDefine.AngerDuringTime = float.Parse(zyTools.GetParamOf("AngerDuringTime"), CultureInfo.InvariantCulture);
            if (zyTools.GetParamOf("AngerCoolDownTime") != string.Empty)
                GameDefine.AngerCoolDownTime = float.Parse(zyTools.GetParamOf("AngerCoolDownTime"), CultureInfo.InvariantCulture);
            if (zyTools.GetParamOf("MountainDuringTime") != string.Empty)
                GameDefine.MountainDuringTime = float.Parse(zyTools.GetParamOf("MountainDuringTime"), CultureInfo.InvariantCulture);
            if (zyTools.GetParamOf("MountainAddSpeedDuringTime") != string.Empty)
                GameDefine.MountainAllDuringTime = float.Parse(zyTools.GetParamOf("MountainAddSpeedDuringTime"), CultureInfo.InvariantCulture);
            if (zyTools.GetParamOf("MountainAddSpeedCoolDownTime") != string.Empty)
                GameDefine.MountainsingleDutingTime = float.Parse(zyTools.GetParamOf("MountainAddSpeedCoolDownTime"), CultureInfo.InvariantCulture);

            if (zyTools.GetParamOf("UnlockMountainAddSpeedWaveIndex") != string.Empty)
                GameDefine.UnlockMountainAddSpeedWaveIndex = int.Parse(zyTools.GetParamOf("UnlockMountainAddSpeedWaveIndex"));
            if (zyTools.GetParamOf("UnlockAngerWaveIndex") != string.Empty)
                GameDefine.UnlockAngerWaveIndex = int.Parse(zyTools.GetParamOf("UnlockAngerWaveIndex"));
            if (zyTools.GetParamOf("UnlockParaDropWaveIndex") != string.Empty)
                GameDefine.UnlockParaDropWaveIndex = int.Parse(zyTools.GetParamOf("UnlockParaDropWaveIndex"));
            if (zyTools.GetParamOf("UnlockRebornWaveIndex") != string.Empty)
                GameDefine.UnlockRebornWaveIndex = int.Parse(zyTools.GetParamOf("UnlockRebornWaveIndex"));
        }
        catch (Exception e)
        {
            Debug.LogWarning("在线参数异常: " + e);
        }
    }

    /// <summary>
    /// 得到Unity设置参数值的回调
    /// </summary>
    public void AddParam(AndroidSDKGameEvent addParam)
    {
        // A null argument keeps the previously stored callback.
        if (addParam != null)
        {
            AddParamCallBack = addParam;
        }
    }

    #region 启动次数
    /// <summary>
    /// Also writes the result into timing, so a call both loads and returns the countdown.
    /// </summary>
    private int GetTiming()
    {
        if (PlayerPrefs.HasKey("timing"))
        {
            timing = PlayerPrefs.GetInt("timing");
        }
        else
        {
            timing = starttime;
        }
        return timing;
    }

    private void SetTiming(int time)
    {
        // Saves once with both keys, so "timing" and "if_timing" are always written together.
        timing = time;
        PlayerPrefs.SetInt("timing", time);
        PlayerPrefs.SetInt("if_timing", if_timing ? 1:0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Static, but every access goes through Instance, so it needs Awake to have set _instance. The
    /// value is a DateTime string in invariant culture, and CommentWhether parses it back.
    /// </summary>
    static string FirstStartTime
    {
        set
        {
            // Only the first value written on a device is kept; later assignments are ignored and
            // leave if_timing untouched.
            if (!PlayerPrefs.HasKey("FirstStartTime"))
            {
                Instance.firstStartTime = value;
                PlayerPrefs.SetString("FirstStartTime", Instance.firstStartTime);
                PlayerPrefs.Save();
                Instance.if_timing = true;
            }
        }
        get
        {
            if (PlayerPrefs.HasKey("FirstStartTime"))
            {
                Instance.firstStartTime = PlayerPrefs.GetString("FirstStartTime");
            }
            return Instance.firstStartTime;
        }
    }

    /// <summary>
    /// Each set writes PlayerPrefs at once. A get prefers the stored value, so `RunTime += n` adds
    /// to the persisted total.
    /// </summary>
    static int RunTime
    {
        set
        {
            Instance.runTime = value;
            PlayerPrefs.SetInt("RunTime", Instance.runTime);
            PlayerPrefs.Save();
        }
        get
        {
            if (PlayerPrefs.HasKey("RunTime"))
            {
                Instance.runTime = PlayerPrefs.GetInt("RunTime");
            }
            return Instance.runTime;
        }
    }

    /// <summary>
    /// Stored as bool.ToString text ("True" or "False") and read back with bool.Parse.
    /// </summary>
    static bool IsRated
    {
        set
        {
            // Once isRated is true, assigning false still saves, but the saved value stays true.
            if ((!Instance.isRated))
            {
                Instance.isRated = value;
            }
            PlayerPrefs.SetString("IsRated", Instance.isRated.ToString());
            Debug.Log(Instance.isRated.ToString());
            PlayerPrefs.Save();
        }
        get
        {
            if (PlayerPrefs.HasKey("IsRated"))
            {
                Instance.isRated = bool.Parse(PlayerPrefs.GetString("IsRated"));
            }
            return Instance.isRated;
        }
    }
    #endregion

    #region 关于打点
    /// <summary>
    /// 打点（计数，Json包含在dic或者msg里面）
    /// 需要加参数控制是否打点
    /// </summary>
    /// <param name="name">插件id:FENVIVIK_ACTIVITY_PIC</param>
    /// <param name="dic">包含参数(Hashmap中冒号前的value)</param>
    /// <param name="du">参数(Hashmap中冒号后的value)</param>
    [Obsolete("Please use GA.Event instead")]
    public void GA_Event(string name, System.Collections.Generic.Dictionary<string, string> dic, int du)
    {
        try
        {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // The analytics overloads swallow every exception without logging, so a failed
                // call is silent.
                AndroidJavaObject ajo = DicToMap(dic);
                jo.Call("GA_Event", name, ajo, du);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 打点（计数，Json包含在dic或者msg里面）
    /// 需要加参数控制是否打点
    /// </summary>
    /// <param name="name">插件id:FENVIVIK_ACTIVITY_PIC</param>
    /// <param name="dic">包含参数(Hashmap中冒号前的value)</param>
    [Obsolete("Please use GA.Event instead")]
    public void GA_Event(string name, System.Collections.Generic.Dictionary<string, string> dic)
    {
        try
        {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject ajo = DicToMap(dic);
                jo.Call("GA_Event", name, ajo);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 打点（计数）
    /// 需要加参数控制是否打点
    /// </summary>
    /// <param name="name"></param>
    [Obsolete("Please use GA.Event instead")]
    public void GA_Event(string name)
    {
        try
        {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("GA_Event", name);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Copies each string pair into a new java.util.HashMap for the Java side; a null dictionary
    /// gives null, which is passed on as a null argument.
    /// </summary>
    private AndroidJavaObject DicToMap(System.Collections.Generic.Dictionary<string, string> dictionary)
    {
        if (dictionary == null)
        {
            return null;
        }
        AndroidJavaObject jo = new AndroidJavaObject("java.util.HashMap");
        foreach (KeyValuePair<string, string > entry in dictionary)
        {
            jo.Call<string>("put", entry.Key, entry.Value);
        }
        return jo;
    }
    #endregion

    ///
    /// 监听返回
    /// 
    public bool ClickBack()
    {
        // Both branches test the same key, so this returns true on Escape key-down on any
        // platform; on Android, Unity reports the Back button as Escape.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }
        return false;
    }

    /// 
    /// 判断系统语言是否为中文
    /// 
    public bool IsTranslate()
    {
        // All three Chinese variants select the CN rate texts.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            return true;
        }
        return false;
    }

    /// 
    /// 判断连接哪种类型网络
    /// 
    public bool IsNetworking()
    {
        // Any reachable network, carrier or local, counts as connected; NotReachable and any other
        // state return false.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Debug.Log("当前为运行商网络（2g、3g、4g）");
            return true;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没有连接网络");
            return false;
        }
        return false;
    }

    /// 
    /// 角标
    /// 
    public string ShowTime()
    {
        // Formats the countdown seconds as minutes:seconds, with each part padded to at least two
        // digits. For example 125 becomes "02:05"; 6000 becomes "100:00".
        int m = timing / 60;
        int s = timing % 60;
        string mm;
        string ss;
        mm = m >= 10 ? m.ToString() : "0" + m;
        ss = s >= 10 ? s.ToString() : "0" + s;
        return mm + ":" + ss;
    }
    /// <summary>
    /// TIME_RANGE holds "|"-separated "start-end" hour ranges, inclusive at both ends. With
    /// "9-12|20-22", hour 10 or 22 returns true and hour 13 returns false. The default "0-24"
    /// accepts every hour. A malformed segment throws and returns false, even if a later segment
    /// would match.
    /// </summary>
    public bool JudgeTimeRange()
    {
        int time = System.DateTime.Now.Hour;
        string value = TIME_RANGE;
        try
        {
            string[] str = value.Split('|');
            for (int i = 0; i < str.Length; i++)
            {
                string[] str2 = str[i].Split('-');
                // 判断当前时间是否为示固定时间段
                if (time - int.Parse(str2[0]) >= 0 && time - int.Parse(str2[1]) <= 0)
                {
                    return true;
                }
            }
        }
        catch (System.Exception)
        {
            return false;
        }
        return false;
    }
    /// <summary>
    /// Call once per frame. While if_timing is on, it removes one second from timing each time
    /// nexttime has collected at least a second; any excess over that second is dropped. At zero it
    /// turns the flag off and reloads starttime for the next run.
    /// </summary>
    public void Update_ThreeMinutes()
    {
        if (if_timing)
        {
            if (timing > 0)
            {
                if (nexttime >= 1f)
                {
                    //每秒减少一次
                    timing--;
                    nexttime = 0;
                }
                else
                {
                    nexttime += Time.deltaTime;
                }
            }
            else
            {
                if_timing = false;
                timing = starttime;
            }
        }
    }

    /// 
    /// 是否重新加载横幅广告
    /// 
    /// <param name="str"></param>
    float bannertime;   //控制横幅广告播放间隔时间
    /// <summary>
    /// The activity reports a banner result here. Only "1" stops the retries, and each report
    /// restarts the retry delay from bannernexttime.
    /// </summary>
    public void BannerSuccessShow(string str)
    {
        banner_succ = "1".Equals(str);
        bannertime = bannernexttime;
        Debug.Log("log_: 重置Banner加载时间: " + bannertime);
    }
    /// <summary>
    /// Call once per frame. While no banner has succeeded, it retries CAll_ShowBannerAd every
    /// bannernexttime seconds (10 by default or the online "BannerIntervalTime").
    /// </summary>
    public void Update_BannerIsShow()
    {
        try
        {
            if (!banner_succ)
            {
                if (bannertime <= 0)
                {
                    bannertime = bannernexttime;
                    Instance.CAll_ShowBannerAd();
                }
                else
                {
                    bannertime -= Time.deltaTime;
                }
            }
        }
        catch (System.Exception)
        {
            Debug.LogError("实时更新横幅广告加载错误");
        }
    }
    /// 
    /// 判断游戏的多少场次看到插屏广告
    /// 
    /// <returns></returns>
    public bool InterstitialIfShow()
    {
        int interstitialNumber;
        // Unparsable text counts as -1.
        interstitialNumber = int.TryParse(AndroidSDK.InterstitialNumber, out interstitialNumber) ? interstitialNumber : -1;
        // Below zero means never and 0 means every call. For n > 0 the ad shows when
        // TheGameSession is a multiple of n+1. For example, "2" shows it at sessions 0, 3, 6 and
        // so on.
        if (interstitialNumber < 0)
        {
            return false;
        }
        else if (interstitialNumber == 0)
        {
            return true;
        }
        else
        {
            if (TheGameSession % (1 + interstitialNumber) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// 
    /// 判断是否需要启用游戏强制更新
    /// 
    /// <param name="version"></param>
    /// <returns></returns>
    [Obsolete("It's no use!Please")]
    public bool JudgeVersion(string version)
    {
        // Splits both versions on "." and parses each part as an int. A remote version with
        // exactly two parts always yields true. Otherwise it returns false as soon as any local
        // part is less than or equal to the remote part at the same position. Example: local
        // "1.2.3" against "1.2.4" gives false at the first part.
        string[] v1 = Application.version.Split('.');
        string[] v2 = version.Split('.');
        if (v2.Length != 2)
        {
            for (int i = 0; i < v1.Length && i < v2.Length; i++)
            {
                if (int.Parse(v1[i]) <= int.Parse(v2[i]))
                {
                    return false;
                }
            }
        }
        return true;
    }


    /// <summary>
    /// Starts at 0, so the first preload request goes out within the first few frames rather than
    /// after a full interval.
    /// </summary>
    float videoTime;   //控制视频广告加载间隔时间
    float videoTimeLimit = 10;
    /// <summary>
    /// Retries the video preload every videoTimeLimit seconds until VideoInitSucc reports "1". It
    /// stops counting once a video is loaded, and resumes when a later report clears videoLoadAd.
    /// </summary>
    void UpdateInitVideoAd()
    {
        if (!videoLoadAd)
        {
            if (videoTime < 0)
            {
                videoTime = videoTimeLimit;
                Call_InitVideoAd();
            }
            else
            {
                videoTime -= Time.deltaTime;
            }
        }
    }

    // 为什么播放不了广告后提示语不同,给玩家一种已经加载好了的印象
    public void InterstitialAd_Tips(string str)
    {
        // Only "1" shows the configurable TOASTTEXT; any other value shows a fixed retry message.
        if (str.Equals("1"))
        {
            ShowToast(TOASTTEXT);
        }
        else
        {
            ShowToast("稍后再试!");
        }
    }

    /// <summary>
    /// Mirrors the public field for callers that prefer a method.
    /// </summary>
    public bool IsVideoLoadAd() 
    {
        return videoLoadAd;
    }
    public void VideoFailedTips()
    {
        ShowToast("视频广告加载中");
    }

    /// <summary>
    /// Recomputed on every read. Any system language other than ChineseTraditional, including
    /// non-Chinese ones, yields "ChineseSimplified".
    /// </summary>
    public static string Language
    {
        get
        {
            language = Application.systemLanguage.ToString();
            if (language.Contains("ChineseTraditional"))
            {
                language = "ChineseTraditional";
            }
            else
            {
                language = "ChineseSimplified";
            }
            return language;
        }
    }
    /// <summary>
    /// Holds only the last computed value; the getter never reads it before overwriting it.
    /// </summary>
    static string language;

    /// <summary>
    /// Units for TDOA; each member selects the whole-unit total of the span.
    /// </summary>
    public enum _time
    {
        days = 0,
        housrs = 1,
        minutes = 2,
        seconds = 3,
    }
}
