/*
 * Drives the start screen. It wires the start, settings and ad buttons, shows the finish tip once
 * the game has been won, and plays lobby transitions whose callbacks run on animation exit.
 * SetEvent supplies the start and settings callbacks, and the start callback fires once and is
 * then cleared. The ad purchase and restore handlers work like those of the level-up screen, and
 * the newbie countdown child is found by name to start or hide it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开始界面
/// </summary>
class UI_Login : AUIBase
{
    [SerializeField]
    private Button btn_Start;
    [SerializeField]
    private Button btnSetting;
    [SerializeField]
    private Transform Image_FinishTips_Level1;
    [SerializeField]
    private Transform Timer;
    [SerializeField]
    private Button RemoveAd;
    [SerializeField]
    private Button RestoreRemoveAd;
    [SerializeField]
    GameObject HasRemoveAD;

    Action StartAction;
    Action openSetUp;
    public const string reMoveID = "TD_NoAD";
    Action ExitOver;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(PlayerInfo.Instance().LastLoginTime);
        btn_Start.onClick.AddListener(StartGame);
        btnSetting.onClick.AddListener(OpenSetting);
        RemoveAd.onClick.AddListener(OnRemoveAd);
        RestoreRemoveAd.onClick.AddListener(OnRestoreARemoved);
    }
    private void OnEnable()
    {
        // The finish tip is visible only after the game has been won, and the ad buttons are
        // refreshed each time the screen is enabled.
        Image_FinishTips_Level1.gameObject.SetActive(PlayerInfo.Instance().IsWinGame);
        ShowReMoveBtn();
    }

    public void SetEvent( Action OpenSetUp, Action StartAction)
    {
        openSetUp = OpenSetUp;
        this.StartAction = StartAction;

    }

    private void StartGame()
    {
        if (StartAction != null)
        {

            // The callback is cleared after use, so repeated clicks cannot start the game twice.
            StartAction();
            StartAction = null;
        }
    }

    private void OnRestoreARemoved()
    {
        if (!PlayerInfo.Instance().RemoveAd)
        {
            // The result callback refreshes the ad buttons only when the restore succeeds.
            PurchaseManager.instance.OnRestore(new Action<bool>(RestoreResult));
        }
        else
        {
            Debug.Log("广告已去除");
        }
    }

    private void RestoreResult(bool obj)
    {
        if (obj)
        {
            ShowReMoveBtn();
        }
    }

    private void PurchaseFailed()
    {
        // Re-enables the button that OnRemoveAd disabled and clears the success handler.
        this.RemoveAd.interactable = true;
        ProtogenesisSDK.Instance.ShowMessage("购买失败!");
        ShowReMoveBtn();
        PurchaseManager.instance.success = null;
    }

    private void RemoveAdSuccess(string str)
    {
        this.RemoveAd.interactable = true;
        PlayerInfo.Instance().RemoveAd = true;
        ProtogenesisSDK.Instance.ShowMessage("购买成功!");
        ShowReMoveBtn();
        PurchaseManager.instance.success = null;
    }

    /// <summary>
    /// 去除广告
    /// </summary>
    private void OnRemoveAd()
    {
        Debug.Log("去除广告");
        if (PurchaseManager.InternetAvailable)
        {
            // The button stays disabled until one of the purchase callbacks re-enables it.
            this.RemoveAd.interactable = false;
            PurchaseManager.instance.success = new PurchaseManager.BuySuccess(RemoveAdSuccess);
            PurchaseManager.instance.failed = new PurchaseManager.BuyFailed(PurchaseFailed);
            PurchaseManager.instance.OnPurchaseClicked(reMoveID);
        }
        else
        {
            ProtogenesisSDK.Instance.ShowMessage("初始化未成功!");
        }

    }

    /// <summary>
    /// 显示去除广告选项
    /// </summary>
    private void ShowReMoveBtn()
    {
        // Hides all three ad objects whatever the RemoveAd flag is.
        HasRemoveAD.gameObject.SetActive(false);
        RemoveAd.gameObject.SetActive(false);
        RestoreRemoveAd.gameObject.SetActive(false);
    }

    private void OpenSetting()
    {
        if (openSetUp != null)
            openSetUp();
    }

    internal void PlayBGM()
    {
        GetComponent<AudioSource>().Play();
    }

    internal override int GetIndex()
    {
        return 100;
    }

    internal void Enter(Action action)
    {
        Debug.Log("Ex" + ExitOver);
        // Stores the callback for OnAnimationExit, which runs it after the named animation ends.
        ExitOver = action;
        PlayAnimation("UIAnim_Lobby_Stay");

    }
    internal void EnterLobby(Action action)
    {
        ExitOver = action;
        PlayAnimation("UIAnim_Loading_InTo_Lobby");

    }

    internal void ExitToInGame(Action action, Action action2)
    {
        ExitOver = action;
        // action2 runs immediately, and action runs after the transition animation.
        if (action2 != null) action2();
        PlayAnimation("UIAnim_Lobby_OutTo_InGame");
    }

    internal void ExitToLevelUp(Action action, Action action2)
    {
        ExitOver = action;
        if (action2 != null) action2();
        PlayAnimation("UIAnim_Lobby_OutTo_InGame");
    }

    internal override void OnAnimationExit()
    {
        if (ExitOver != null)
        {
            Debug.Log("Ex" + ExitOver);
            ExitOver();
        }
    }
    public void BeginCountDown()
    {
        Debug.Log("BeginCountDown");
        // Needs a child named NewbieAutoStartCD that has a CountDownForAnimation component.
        transform.Find("NewbieAutoStartCD").GetComponent<CountDownForAnimation>().BeginCount();
    }
    public void CloseCountDown()
    {
        // The countdown object stays active only while the game has not been won.
        transform.Find("NewbieAutoStartCD").gameObject.SetActive(!PlayerInfo.Instance().IsWinGame);
    }
}
