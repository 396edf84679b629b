/*
 * Runs the level-up screen between the lobby and the game. It shows crystals, picks which start,
 * restart, continue and mode buttons appear for the current Normal or Endless mode, and forwards
 * clicks to callbacks given through SetEvent. Enter, ExitToInGame and ExitToLobby each store a
 * callback in ExitOver, which OnAnimationExit runs when the animation finishes. Start callbacks
 * work once and are then cleared, so SetEvent must be called again before another start. The
 * remove-ad flow hands success and failure handlers to PurchaseManager and re-enables the button
 * when either one runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class UI_LevelUp : AUIBase
{
    [SerializeField]
    private Button btn_Start;
    [SerializeField]
    private Button btn_ChangeModel;
    [SerializeField]
    private Button btn_Restart;
    [SerializeField]
    private Button btn_Continue;
    [SerializeField]
    private Button btn_SetUp;
    [SerializeField]
    private Text crystalsText;
    private Image imageCrystals;
    [SerializeField]
    private Button RemoveAd;
    [SerializeField]
    private Button RestoreRemoveAd;
    [SerializeField]
    private Transform Image_FinishTips_Level1;
    [SerializeField]
    GameObject HasRemoveAD;
    [SerializeField]
    GameObject Flying;
    [SerializeField]
    Button btn_UnlockEndless;

    public const string reMoveID = "TD_NoAD";
    System.Action startAction;
    System.Action SetUpAction;
    System.Action StartEndlessGameAct;
    System.Action<bool> OpenGuide;
    System.Action ExitOver;

    internal void Init()
    {
        ShowCrystal();
        ShowReMoveBtn();
        ShowModelButton();
        GetComponentInChildren<UI_SkillPanel>().Init();
        // The guide opens only after the enter animation ends, and only in Normal mode.
        Enter(() =>
        {
            if (OpenGuide != null && GameData.Instance().GameModel == GameModel.Normal)
            {
                OpenGuide(true);
            }
        }); ;
    }

    private void ShowModelButton()
    {

        // The mode switch appears only after the game has been won; until then the endless-unlock
        // button takes its place.
        btn_ChangeModel.gameObject.SetActive(PlayerInfo.Instance().IsWinGame);
        btn_UnlockEndless.gameObject.SetActive(!PlayerInfo.Instance().IsWinGame);
        OpenButtonInteractable(true);

        Image btn_PT = btn_ChangeModel.transform.Find("PuTong").GetComponent<Image>();
        Image btn_WJ = btn_ChangeModel.transform.Find("WuJin").GetComponent<Image>();
        // Shows the PuTong image in Endless mode and the WuJin image in Normal mode, and makes the
        // visible one the button's target graphic so button transitions tint the right image.
        switch (GameData.Instance().GameModel)
        {
            case GameModel.Endless:
                Flying.gameObject.SetActive(false);
                btn_PT.enabled = true;
                btn_WJ.enabled = false;
                btn_ChangeModel.targetGraphic = btn_PT;
                break;
            case GameModel.Normal:
                Flying.gameObject.SetActive(true);
                btn_PT.enabled = false;
                btn_WJ.enabled = true;
                btn_ChangeModel.targetGraphic =btn_WJ;
                break;
        }
        // When endless progress is saved, Restart and Continue replace Start. For example, Endless
        // at wave 3 shows both and hides Start, while wave 0 shows only Start.
        btn_Restart.gameObject.SetActive(GameData.Instance().GameModel == GameModel.Endless && PlayerInfo.Instance().EndlessWaveIndex > 0);
        btn_Continue.gameObject.SetActive(GameData.Instance().GameModel == GameModel.Endless && PlayerInfo.Instance().EndlessWaveIndex > 0);
        btn_Start.gameObject.SetActive(GameData.Instance().GameModel == GameModel.Normal || PlayerInfo.Instance().EndlessWaveIndex == 0);
    }

    private void OpenButtonInteractable(bool open)
    {
        btn_Start.interactable = open;
        btn_ChangeModel.interactable = open;
        btn_Restart.interactable = open;
        btn_Continue.interactable = open;
    }

    void ChangeGameModel()
    {
        // The second callback runs at once, closing the guide and locking the buttons. The first
        // runs after the exit animation: it flips the mode and calls Init, whose ShowModelButton
        // unlocks the buttons again.
        ExitToInGame(() =>
        {
            switch (GameData.Instance().GameModel)
            {
                case GameModel.Normal:
                    GameData.Instance().GameModel = GameModel.Endless;
                    break;
                case GameModel.Endless:
                    GameData.Instance().GameModel = GameModel.Normal;
                    break;
            }
            Init();
        }, () =>
        {
            if (OpenGuide != null)
            {
                OpenGuide(false);
            }

            OpenButtonInteractable(false);
        });

    }

    private void Start()
    {
        // Subscribes ShowCrystal so the counter refreshes whenever the crystal count changes.
        PlayerInfo.Instance().crystalUpdate += ShowCrystal;
        this.btn_Start.onClick.AddListener(this.StartGame);
        this.btn_Restart.onClick.AddListener(this.OnRestart);
        this.btn_Continue.onClick.AddListener(this.OnContinue);
        this.btn_ChangeModel.onClick.AddListener(this.ChangeGameModel);
        this.btn_SetUp.onClick.AddListener(this.OpenSetUp);
        this.RemoveAd.onClick.AddListener(this.OnRemoveAd);
        this.RestoreRemoveAd.onClick.AddListener(this.OnRestoreARemoved);
    }

    private void OnContinue()
    {
        this.StartGame();
    }

    private void OnRestart()
    {

        // Resets endless gold, wave and skill before starting, so the run begins from wave 0.
        PlayerInfo.Instance().EndlessGold = 0;
        PlayerInfo.Instance().EndlessWaveIndex = 0;
        SkillManager.Instance().EndlessSkill = string.Empty;
        this.StartGame();

    }

    private void OnRestoreARemoved()
    {
        // A restore is requested only when the ad-removal flag is not already set.
        if (!PlayerInfo.Instance().RemoveAd)
        {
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
            // The button stays disabled until RemoveAdSuccess or PurchaseFailed runs.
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
        HasRemoveAD.gameObject.SetActive(PlayerInfo.Instance().RemoveAd);
        RemoveAd.gameObject.SetActive(!PlayerInfo.Instance().RemoveAd);
        RestoreRemoveAd.gameObject.SetActive(!PlayerInfo.Instance().RemoveAd);
        //测试看广告功能
        HasRemoveAD.gameObject.SetActive(false);
        RemoveAd.gameObject.SetActive(false);
        RestoreRemoveAd.gameObject.SetActive(false);
    }


    internal void PlayBGM()
    {
        GetComponent<AudioSource>().Play();
    }

    private void OpenSetUp()
    {
        if (SetUpAction != null)
            SetUpAction();
    }

    private void StartGame()
    {
        switch (GameData.Instance().GameModel)
        {


            case GameModel.Normal:
                if (startAction != null)
                {
                    // The action is cleared after one call, so further clicks do nothing until
                    // SetEvent is called again.
                    startAction();
                    startAction = null;
                    OpenButtonInteractable(false);
                }
                break;
            case GameModel.Endless:
                if (StartEndlessGameAct != null)
                {
                    StartEndlessGameAct();
                    StartEndlessGameAct = null;
                    OpenButtonInteractable(false);
                }
                break;
        }
    }

    private void ShowCrystal()
    {
        crystalsText.text = PublicTools.TransNumPointIntToString(PlayerInfo.Instance().Crystals);
    }

    internal override int GetIndex()
    {
        return 200;
    }

    /// <summary>
    /// Stores the callbacks from the caller; it must run before Init or StartGame for them to have
    /// any effect.
    /// </summary>
    internal void SetEvent(Action SetUpAction, Action startGame, Action StartEndlessGame, Action<bool> OpenGuide)
    {
        this.SetUpAction = SetUpAction;
        startAction = startGame;
        StartEndlessGameAct = StartEndlessGame;
        this.OpenGuide = OpenGuide;
    }

    internal void Enter(Action action)
    {
        ExitOver = action;
        PlayAnimation("UIAnim_Lobby_InTo_LevelUp");
    }

    internal void ExitToInGame(Action action, Action action2)
    {
        ExitOver = action;
        // The second callback runs before the animation starts; the first is deferred to
        // OnAnimationExit.
        if (action2 != null) action2();
        PlayAnimation("UIAnim_LevelUp_OutTo_InGame");
    }

    internal void ExitToLobby(Action action, Action action2)
    {
        ExitOver = action;
        if (action2 != null) action2();
        PlayAnimation("UIAnim_LevelUp_OutTo_Lobby");
    }

    internal override void OnAnimationExit()
    {
        // Runs the callback stored by the last transition; the callback is kept after it runs.
        if (ExitOver != null)
        {
            ExitOver();
        }
    }

    private void Update()
    {

    }
}
