/*
 * Revive prompt that forwards give-up and revive choices to actions supplied through SetEvent.
 * Listeners are added once in Start and call whatever actions are current, so SetEvent can replace
 * them without rewiring the buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class UI_Resurrection : AUIBase
{
    internal override int GetIndex()
    {
        return 100000;
    }

    internal override void OnAnimationExit()
    {
    }

    internal void SetEvent(Action action_GiveUp, Action action_Resurrection)
    {
        this.action_GiveUp = action_GiveUp;
        this.action_Resurrection = action_Resurrection;
    }

    private void Start()
    {
        this.button_GiveUp.onClick.AddListener(this.OnGiveUp);
        this.button_UI_Resurrection.onClick.AddListener(this.OnResurrection);
    }

    private void OnGiveUp()
    {
        if (this.action_GiveUp != null)
        {
            this.action_GiveUp();
        }
    }

    private void OnResurrection()
    {
        // When AndroidSDK.VIDEO equals "1" the revive waits for the video ad's result; otherwise
        // it goes straight through as if the ad succeeded.
        if (AndroidSDK.VIDEO.Equals("1"))
        {
            AndroidSDK.Instance.CAll_ShowVideoAd(this.VideoCallBack);
            return;
        }
        this.VideoCallBack(true);
    }

    private void VideoCallBack(bool success)
    {
        // A false result or a missing action does nothing, leaving the prompt as it is.
        if (success && this.action_Resurrection != null)
        {
            this.action_Resurrection();
        }
    }

    private void Update()
    {
    }

    [SerializeField]
    private Button button_GiveUp;

    [SerializeField]
    private Button button_UI_Resurrection;

    private Action action_GiveUp;

    private Action action_Resurrection;
}
