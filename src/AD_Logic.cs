/*
 * Maps UI open, close and click events to ad calls on AndroidSDK. Opening UI_InGame shows a banner
 * and closing it destroys the banner, while opening UI_Setup shows an interstitial. A click named
 * by dailyReward plays a video, and the video's result reaches the caller's callback once.
 */
using System;
using UnityEngine;

public class AD_Logic : IUIActionForDC
{

    private int currentCount;

    public void OpenUI(string uiName)
    {
        // Every handler receives every name and checks for its own screen, so only a matching
        // handler acts. uiName must not be null, since Equals is called on it.
        OpenGame_AD(uiName);
        OpenSet_AD(uiName);
        OpenLose_AD(uiName);
    }

    public void CloseUI(string uiName)
    {
        CloseGame_AD(uiName);
    }

    public void ClickEvent(string name, Action<bool> callBack)
    {
        DailyReward_AD(name, callBack);
    }

    public void Update_AD()
    {
    }

    //每日奖励回调
    private void DailyRewardCallBack(bool finished)
    {
        if (dailyRewardCallBack != null)
        {
            dailyRewardCallBack(finished);
            // Because the callback is cleared after the call, a second result from the SDK finds
            // no callback and grants nothing.
            dailyRewardCallBack = null;
        }
    }
       

    //UIInGame打开
    private void OpenGame_AD(string uiName)
    {
        if(uiName.Equals("UI_InGame"))
        {
            AndroidSDK.Instance.CAll_ShowBannerAd();
        }
    }
    //设置界面打开
    private void OpenSet_AD(string uiName)
    {
        if (uiName.Equals("UI_Setup"))
        {
            //播放插页
            AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
        }

    }
    //Lose界面打开
    private void OpenLose_AD(string uiName)
    {
        if (uiName.Equals("UI_Lose"))
        {

        }
    }

    //UIInGame关闭
    private void CloseGame_AD(string uiName)
    {

        if (uiName.Equals("UI_InGame"))
        {
            AndroidSDK.Instance.CAll_DestroyBannerAd();
        }
    }

    //每日奖励事件
    private void DailyReward_AD(string name, Action<bool> callBack)
    {
        // The callback is stored before the name check, so any click replaces a pending callback.
        dailyRewardCallBack = callBack;
        if (name.Equals(dailyReward))
        {
            AndroidSDK.Instance.CAll_ShowVideoAd(DailyRewardCallBack);
        }
    }
    //每日奖励广告回调
    private Action<bool> dailyRewardCallBack;

    //变量
    public static string dailyReward = "每日奖励";
}
