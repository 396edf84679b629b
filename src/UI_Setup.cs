using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Token: 0x0200044D RID: 1101
internal class UI_Setup : AUIBase
{
    // Token: 0x06001ACB RID: 6859 RVA: 0x0001010F File Offset: 0x0000E30F
    internal override int GetIndex()
    {
        return 400;
    }

    // Token: 0x06001ACC RID: 6860 RVA: 0x00012F7D File Offset: 0x0001117D
    internal void SetGoBack(Action GoBack)
    {
        this.BackAction = GoBack;
    }

    // Token: 0x06001ACD RID: 6861 RVA: 0x00101994 File Offset: 0x000FFB94
    private void Start()
    {
        // isOn is set before the listeners are added, so syncing the toggles to SoundManager
        // doesn't call back and write the same values again.
        this.Toggle_Sound.isOn = SoundManager.Instance.GameVoice;
        this.Toggle_Sound.onValueChanged.AddListener(new UnityAction<bool>(this.SoundChange));
        this.Toggle_Music.isOn = SoundManager.Instance.GameMusic;
        this.Toggle_Music.onValueChanged.AddListener(new UnityAction<bool>(this.MusicChange));
        // The in-game exit opens a confirmation first. WarnExit runs BackAction, and WarnCancel
        // only hides the warning.
        this.Button_BackToLobby.onClick.AddListener(new UnityAction(this.OpenWarnning));
        this.Button_Close.onClick.AddListener(new UnityAction(this.ComeLobby_Lobby));
        this.Button_Close_OnLobby.onClick.AddListener(new UnityAction(this.GoBackLobby));
        this.WarnExit.onClick.AddListener(new UnityAction(this.CloseGame));
        this.WarnCancel.onClick.AddListener(new UnityAction(this.CloseWarnning));
    }

    // Token: 0x06001ACE RID: 6862 RVA: 0x00012F86 File Offset: 0x00011186
    private void CloseWarnning()
    {
        this.WarnWindows.gameObject.SetActive(false);
    }

    // Token: 0x06001ACF RID: 6863 RVA: 0x00101A98 File Offset: 0x000FFC98
    private void OpenWarnning()
    {
        this.WarnWindows.gameObject.SetActive(true);
        // Normal and Endless get different texts; the Endless one adds that level progress is
        // kept. Any other mode keeps whatever Tip held before.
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

    // Token: 0x06001AD0 RID: 6864 RVA: 0x00012F99 File Offset: 0x00011199
    private void SoundChange(bool arg0)
    {
        SoundManager.Instance.GameVoice = arg0;
    }

    // Token: 0x06001AD1 RID: 6865 RVA: 0x00012FA6 File Offset: 0x000111A6
    private void MusicChange(bool arg0)
    {
        SoundManager.Instance.GameMusic = arg0;
    }

    // Token: 0x06001AD2 RID: 6866 RVA: 0x000051B1 File Offset: 0x000033B1
    private void Update()
    {
    }

    // Token: 0x06001AD3 RID: 6867 RVA: 0x00012FB3 File Offset: 0x000111B3
    private void GoBackLobby()
    {
        // The lobby close records its event and closes through the base class. The in-game close
        // goes through UIManager by name.
        UMengEventTools.GameOverType(UMengEventTools.GameOverEnumType.GamePlayToLevelUp);
        base.Close();
    }

    // Token: 0x06001AD4 RID: 6868 RVA: 0x00012FC1 File Offset: 0x000111C1
    private void ComeLobby_Lobby()
    {
        UIManager.Instance.CloseUI("UI_Setup");
    }

    // Token: 0x06001AD5 RID: 6869 RVA: 0x00012FD2 File Offset: 0x000111D2
    private void CloseGame()
    {
        // BackAction is cleared after one call, so a second Exit press does nothing until
        // SetGoBack supplies a new action.
        if (this.BackAction != null)
        {
            this.CloseWarnning();
            this.BackAction();
            this.BackAction = null;
        }
    }

    // Token: 0x06001AD6 RID: 6870 RVA: 0x00101AF0 File Offset: 0x000FFCF0
    public void OnEnable()
    {
        // Every showing hides the warning and requests an interstitial ad. The buttons are then
        // switched by GameData.inGame, so exactly one of the two close buttons is visible.
        this.CloseWarnning();
        AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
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

    // Token: 0x06001AD7 RID: 6871 RVA: 0x000051B1 File Offset: 0x000033B1
    private void OnDisable()
    {
    }

    // Token: 0x06001AD8 RID: 6872 RVA: 0x000051B1 File Offset: 0x000033B1
    internal override void OnAnimationExit()
    {
    }

    // Token: 0x040017E9 RID: 6121
    [SerializeField]
    private Toggle Toggle_Sound;

    // Token: 0x040017EA RID: 6122
    [SerializeField]
    private Toggle Toggle_Music;

    // Token: 0x040017EB RID: 6123
    [SerializeField]
    private Button Button_BackToLobby;

    // Token: 0x040017EC RID: 6124
    [SerializeField]
    private Button Button_Close;

    // Token: 0x040017ED RID: 6125
    [SerializeField]
    private Button Button_Close_OnLobby;

    // Token: 0x040017EE RID: 6126
    [SerializeField]
    private Button WarnExit;

    // Token: 0x040017EF RID: 6127
    [SerializeField]
    private Button WarnCancel;

    // Token: 0x040017F0 RID: 6128
    [SerializeField]
    private Transform WarnWindows;

    // Token: 0x040017F1 RID: 6129
    private Action BackAction;

    // Token: 0x040017F2 RID: 6130
    [SerializeField]
    private Text Tip;
}
