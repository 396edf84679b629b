/*
 * Settings panel with sound and music toggles that write straight to SoundManager, plus close and
 * exit buttons whose visibility depends on GameData.inGame. In a game, the back-to-lobby button
 * opens a confirmation window whose tip text depends on the game mode, and confirming runs the
 * action from SetGoBack once. Outside a game only the lobby close button shows. Each enable hides
 * the confirmation window and requests an interstitial ad.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class UI_Setup : AUIBase
{
    internal override int GetIndex()
    {
        return 400;
    }

    internal void SetGoBack(Action GoBack)
    {
        this.BackAction = GoBack;
    }

    private void Start()
    {
        // Each toggle is set before its listener is added, so the initial isOn assignment does not
        // write back through the handlers.
        this.Toggle_Sound.isOn = SoundManager.Instance.GameVoice;
        this.Toggle_Sound.onValueChanged.AddListener(this.SoundChange);
        this.Toggle_Music.isOn = SoundManager.Instance.GameMusic;
        this.Toggle_Music.onValueChanged.AddListener(this.MusicChange);
        this.Button_BackToLobby.onClick.AddListener(this.OpenWarnning);
        this.Button_Close.onClick.AddListener(this.ComeLobby_Lobby);
        this.Button_Close_OnLobby.onClick.AddListener(this.GoBackLobby);
        this.WarnExit.onClick.AddListener(this.CloseGame);
        this.WarnCancel.onClick.AddListener(this.CloseWarnning);
    }

    private void CloseWarnning()
    {
        this.WarnWindows.gameObject.SetActive(false);
    }

    private void OpenWarnning()
    {
        this.WarnWindows.gameObject.SetActive(true);
        // Normal and Endless get different tip text; any other mode leaves Tip unchanged.
        switch (GameData.Instance().GameModel)
        {
            case GameModel.Normal:
                this.Tip.text = "退出游戏只会保留当前技能的解锁等级，游戏内金币升级不会保留。确认退出吗？";
                return;
            case GameModel.Endless:
                this.Tip.text = "退出游戏只会保留当前技能的解锁等级，游戏内金币升级不会保留，但会保存关卡进度。确认退出吗？";
                break;
            default:
                return;
        }
    }

    private void SoundChange(bool isOn)
    {
        SoundManager.Instance.GameVoice = isOn;
    }

    private void MusicChange(bool isOn)
    {
        SoundManager.Instance.GameMusic = isOn;
    }

    private void Update()
    {
    }

    private void GoBackLobby()
    {
        // Logs the GamePlayToLevelUp outcome, then closes through base.Close; ComeLobby_Lobby
        // closes the same panel through UIManager by name instead.
        UMengEventTools.GameOverType(UMengEventTools.GameOverEnumType.GamePlayToLevelUp);
        base.Close();
    }

    private void ComeLobby_Lobby()
    {
        UIManager.Instance.CloseUI("UI_Setup");
    }

    private void CloseGame()
    {
        if (this.BackAction != null)
        {
            this.CloseWarnning();
            this.BackAction();
            // Cleared after use, so a second confirm does nothing until SetGoBack supplies a new
            // action.
            this.BackAction = null;
        }
    }

    public void OnEnable()
    {
        this.CloseWarnning();
        AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
        // Out of a game only Button_Close_OnLobby shows; in a game Button_BackToLobby and
        // Button_Close show.
        if (!GameData.inGame)
        {
            this.Button_BackToLobby.gameObject.SetActive(false);
            this.Button_Close_OnLobby.gameObject.SetActive(true);
            this.Button_Close.gameObject.SetActive(false);
            return;
        }
        this.Button_BackToLobby.gameObject.SetActive(true);
        this.Button_Close_OnLobby.gameObject.SetActive(false);
        this.Button_Close.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
    }

    internal override void OnAnimationExit()
    {
    }

    [SerializeField]
    private Toggle Toggle_Sound;

    [SerializeField]
    private Toggle Toggle_Music;

    [SerializeField]
    private Button Button_BackToLobby;

    [SerializeField]
    private Button Button_Close;

    [SerializeField]
    private Button Button_Close_OnLobby;

    [SerializeField]
    private Button WarnExit;

    [SerializeField]
    private Button WarnCancel;

    [SerializeField]
    private Transform WarnWindows;

    private Action BackAction;

    [SerializeField]
    private Text Tip;
}
