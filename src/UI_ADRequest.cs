using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The "watch a video ad to get X" dialog: a revive, a faster ore mountain or a shorter anger
/// cooldown. Either choice closes it.
/// </summary>
internal class UI_ADRequest : AUIBase
{
    internal enum ShowEnum
    {
        Reborn,
        AddMountain,
        PlayerAngery
    }

    /// <summary>
    /// The explanation shown for each ShowEnum, in its order.
    /// </summary>
    [SerializeField]
    private GameObject[] pages;

    [SerializeField]
    private Button button_GiveUp;

    [SerializeField]
    private Button button_Accept;

    private Action action_GiveUp;
    private Action action_Accept;

    internal override int GetIndex()
    {
        // Above every other screen, like the revive screen it replaced.
        return 100000;
    }

    internal override void OnAnimationExit()
    {
    }

    internal void InitInfo(ShowEnum showEnum)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == (int)showEnum);
        }
    }

    /// <summary>
    /// Only the reward; giving up just closes the dialog.
    /// </summary>
    internal void SetEvent(Action action_Accept)
    {
        SetEvent(null, action_Accept);
    }

    internal void SetEvent(Action action_GiveUp, Action action_Accept)
    {
        this.action_GiveUp = action_GiveUp;
        this.action_Accept = action_Accept;
    }

    private void Start()
    {
        button_GiveUp.onClick.AddListener(new UnityAction(OnGiveUp));
        button_Accept.onClick.AddListener(new UnityAction(OnAccept));
    }

    private void OnGiveUp()
    {
        Action giveUp = action_GiveUp;
        Close();
        if (giveUp != null)
        {
            giveUp();
        }
    }

    /// <summary>
    /// When VIDEO is "1" the reward waits for the ad's result; otherwise it is granted at once.
    /// </summary>
    private void OnAccept()
    {
        if (AndroidSDK.VIDEO.Equals("1"))
        {
            AndroidSDK.Instance.CAll_ShowVideoAd(new AndroidSDKGameEvent<bool>(VideoCallBack));
            return;
        }
        VideoCallBack(true);
    }

    /// <summary>
    /// A failed or skipped ad leaves the dialog up.
    /// </summary>
    private void VideoCallBack(bool success)
    {
        if (!success)
        {
            return;
        }
        Action accept = action_Accept;
        Close();
        if (accept != null)
        {
            accept();
        }
    }
}
