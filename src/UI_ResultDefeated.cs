using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Token: 0x0200043D RID: 1085
internal class UI_ResultDefeated : AUIBase
{
    // Token: 0x06001A47 RID: 6727 RVA: 0x00012ADE File Offset: 0x00010CDE
    private void OnEnable()
    {
        // Listeners are cleared on enable and added only in OnAnimationOver. The buttons stay
        // inert until the intro animation ends, and repeated showings never stack handlers.
        this.btn_ReStart.onClick.RemoveAllListeners();
        this.btn_LevelUp.onClick.RemoveAllListeners();
        this.btn_ReturnMenu.onClick.RemoveAllListeners();
        this.btn_Reborn.onClick.RemoveAllListeners();
        // The crystal total is read once per showing, not kept live.
        this.Crystal.text = PublicTools.TransNumPointIntToString(PlayerInfo.Instance().Crystals);
    }

    // Token: 0x06001A48 RID: 6728 RVA: 0x001016B4 File Offset: 0x000FF8B4
    internal void OnAnimationOver()
    {
        this.btn_ReStart.onClick.AddListener(new UnityAction(this.ReStart));
        this.btn_LevelUp.onClick.AddListener(new UnityAction(this.LevelUp));
        this.btn_ReturnMenu.onClick.AddListener(new UnityAction(this.ReturnMenu));
        this.btn_Reborn.onClick.AddListener(new UnityAction(this.Reborn));
    }

    // Token: 0x06001A49 RID: 6729 RVA: 0x00012B1C File Offset: 0x00010D1C
    private void Reborn()
    {
        // The callbacks come from SetAction. A null callback leaves its button doing nothing.
        if (this.reborn != null)
        {
            this.reborn();
        }
    }

    // Token: 0x06001A4A RID: 6730 RVA: 0x0001097E File Offset: 0x0000EB7E
    internal override int GetIndex()
    {
        return 10000;
    }

    // Token: 0x06001A4B RID: 6731 RVA: 0x00012B2F File Offset: 0x00010D2F
    internal void SetAction(Action returnMenu, Action reStart, Action levelUp, Action reborn)
    {
        this.returnMenu = returnMenu;
        this.reStart = reStart;
        this.levelUp = levelUp;
        this.reborn = reborn;
    }

    // Token: 0x06001A4C RID: 6732 RVA: 0x00012B4E File Offset: 0x00010D4E
    private void ReStart()
    {
        if (this.reStart != null)
        {
            // The failure event is recorded only when a restart callback exists.
            UMengEventTools.GameOverType(UMengEventTools.GameOverEnumType.GameFailedToReGame);
            this.reStart();
        }
    }

    // Token: 0x06001A4D RID: 6733 RVA: 0x00012B68 File Offset: 0x00010D68
    internal void OpenRate()
    {
        AndroidSDK.Instance.Rate(null, true);
    }

    // Token: 0x06001A4E RID: 6734 RVA: 0x00012B76 File Offset: 0x00010D76
    private void LevelUp()
    {
        // The rate prompt opens even when no levelUp callback is set.
        this.OpenRate();
        if (this.levelUp != null)
        {
            UMengEventTools.GameOverType(UMengEventTools.GameOverEnumType.GameFailedToLevelUp);
            this.levelUp();
        }
    }

    // Token: 0x06001A4F RID: 6735 RVA: 0x00012B96 File Offset: 0x00010D96
    private void ReturnMenu()
    {
        if (this.returnMenu != null)
        {
            this.returnMenu();
        }
    }

    // Token: 0x06001A50 RID: 6736 RVA: 0x000051B1 File Offset: 0x000033B1
    internal override void OnAnimationExit()
    {
    }

    // Token: 0x04001791 RID: 6033
    [SerializeField]
    private Button btn_ReStart;

    // Token: 0x04001792 RID: 6034
    [SerializeField]
    private Button btn_LevelUp;

    // Token: 0x04001793 RID: 6035
    [SerializeField]
    private Button btn_ReturnMenu;

    // Token: 0x04001794 RID: 6036
    [SerializeField]
    private Button btn_Reborn;

    // Token: 0x04001795 RID: 6037
    [SerializeField]
    private Text Crystal;

    // Token: 0x04001796 RID: 6038
    private Action returnMenu;

    // Token: 0x04001797 RID: 6039
    private Action reStart;

    // Token: 0x04001798 RID: 6040
    private Action levelUp;

    // Token: 0x04001799 RID: 6041
    private Action reborn;
}
