using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Token: 0x02000447 RID: 1095
internal class UI_Resurrection : AUIBase
{
    // Token: 0x06001A89 RID: 6793 RVA: 0x0001097E File Offset: 0x0000EB7E
    internal override int GetIndex()
    {
        // Highest index of these screens.
        return 100000;
    }

    // Token: 0x06001A8A RID: 6794 RVA: 0x000051B1 File Offset: 0x000033B1
    internal override void OnAnimationExit()
    {
    }

    // Token: 0x06001A8B RID: 6795 RVA: 0x00012D00 File Offset: 0x00010F00
    internal void SetEvent(Action action_GiveUp, Action action_Resurrection)
    {
        this.action_GiveUp = action_GiveUp;
        this.action_Resurrection = action_Resurrection;
    }

    // Token: 0x06001A8C RID: 6796 RVA: 0x00012D10 File Offset: 0x00010F10
    private void Start()
    {
        // Added once in Start. The handlers read the action fields at click time, so a later
        // SetEvent still takes effect.
        this.button_GiveUp.onClick.AddListener(new UnityAction(this.OnGiveUp));
        this.button_UI_Resurrection.onClick.AddListener(new UnityAction(this.OnResurrection));
    }

    // Token: 0x06001A8D RID: 6797 RVA: 0x00012D4B File Offset: 0x00010F4B
    private void OnGiveUp()
    {
        if (this.action_GiveUp != null)
        {
            this.action_GiveUp();
        }
    }

    // Token: 0x06001A8E RID: 6798 RVA: 0x00012D60 File Offset: 0x00010F60
    private void OnResurrection()
    {
        // When VIDEO is "1", revival waits for the ad's result. Otherwise it is granted directly
        // as if the ad had succeeded.
        if (AndroidSDK.VIDEO.Equals("1"))
        {
            AndroidSDK.Instance.CAll_ShowVideoAd(new AndroidSDKGameEvent<bool>(this.VideoCallBack));
            return;
        }
        this.VideoCallBack(true);
    }

    // Token: 0x06001A8F RID: 6799 RVA: 0x00012D8E File Offset: 0x00010F8E
    private void VideoCallBack(bool obj)
    {
        // A failed or skipped ad does nothing, leaving this screen up.
        if (obj && this.action_Resurrection != null)
        {
            this.action_Resurrection();
        }
    }

    // Token: 0x06001A90 RID: 6800 RVA: 0x000051B1 File Offset: 0x000033B1
    private void Update()
    {
    }

    // Token: 0x040017BA RID: 6074
    [SerializeField]
    private Button button_GiveUp;

    // Token: 0x040017BB RID: 6075
    [SerializeField]
    private Button button_UI_Resurrection;

    // Token: 0x040017BC RID: 6076
    private Action action_GiveUp;

    // Token: 0x040017BD RID: 6077
    private Action action_Resurrection;
}
