using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Token: 0x0200043E RID: 1086
internal class UI_ResultVictory : AUIBase
{
    // Token: 0x06001A53 RID: 6739 RVA: 0x00012BAC File Offset: 0x00010DAC
    private void OnEnable()
    {
        // Cleared on enable and re-added after the animation, so the button is inert during the
        // intro and never holds duplicate handlers.
        this.btn_ReturnMenu.onClick.RemoveAllListeners();
    }

    // Token: 0x06001A54 RID: 6740 RVA: 0x0001097E File Offset: 0x0000EB7E
    internal void OnAnimationOver()
    {
        this.btn_ReturnMenu.onClick.AddListener(new UnityAction(this.ReturnMenu));
    }

    // Token: 0x06001A55 RID: 6741 RVA: 0x0001097E File Offset: 0x0000EB7E
    internal override int GetIndex()
    {
        return 10000;
    }

    // Token: 0x06001A56 RID: 6742 RVA: 0x00012B2F File Offset: 0x00010D2F
    internal void SetAction(Action returnMenu)
    {
        this.returnMenu = returnMenu;
    }

    // Token: 0x06001A57 RID: 6743 RVA: 0x00012B68 File Offset: 0x00010D68
    internal void OpenRate()
    {
        AndroidSDK.Instance.Rate(null, true);
    }

    // Token: 0x06001A58 RID: 6744 RVA: 0x00012BC5 File Offset: 0x00010DC5
    internal void ReturnMenu()
    {
        // The rate prompt always opens first. The victory event and callback run only when
        // returnMenu is set.
        this.OpenRate();
        if (this.returnMenu != null)
        {
            UMengEventTools.GameOverType(UMengEventTools.GameOverEnumType.GameVictory);
            this.returnMenu();
        }
    }

    // Token: 0x06001A59 RID: 6745 RVA: 0x00012BE5 File Offset: 0x00010DE5
    internal override void OnAnimationExit()
    {
    }

    // Token: 0x0400179E RID: 6046
    [SerializeField]
    private Button btn_ReturnMenu;

    // Token: 0x0400179F RID: 6047
    private Action returnMenu;
}
