/*
 * Shows an unlock that is in progress. SetUnlockNode sets the skill name and the speed-up labels,
 * and UpdateUnlockedProcess writes a given fill straight to the bar's fillAmount along with a
 * ready-made remaining-time string. The speed-up button runs a callback registered with
 * SetAddSpeedCallBack: when AndroidSDK.VIDEO is "1" it waits for a video ad to report success,
 * otherwise it runs at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class Btn_Unlocking : MonoBehaviour
{
    [SerializeField]
    Text text_UnlockName;

    [SerializeField]
    Text text_UnlockRemainTime;

    [SerializeField]
    Image image_UnlockingProcess;

    [SerializeField]
    Button AddSpeed;

    [SerializeField]
    UI_Unlock UI_Unlock;

    [SerializeField]
    Text AddSpeedTime;

    [SerializeField]
    Animation AddSpeedAnim;

    [SerializeField]
    Text AddSpeedTimeTip;

    System.Action addSpeedCallBack;

    internal bool iscooling;

    int coolTime = -1;

    void Start()
    {
        AddSpeed.onClick.AddListener(OnAddSpeed);
    }

    private void OnEnable()
    {
        AddSpeed.gameObject.SetActive(true);
    }

    void OnAddSpeed()
    {
        if (AndroidSDK.VIDEO.Equals("1"))
        {
            AndroidSDK.Instance.CAll_ShowVideoAd(VideoCallBack);
        }
        else
        {
            VideoCallBack(true);
        }
    }

    /// <summary>
    /// Nothing happens when success is false, or before SetAddSpeedCallBack has been called.
    /// </summary>
    void VideoCallBack(bool success)
    {
        if (success && addSpeedCallBack != null)
        {
            AddSpeedAnim.Stop();
            AddSpeedAnim.Play();
            addSpeedCallBack();
        }
    }

    int CoolTime
    {
        get { return coolTime; }
        set
        {
            if (CoolTime != value)
            {
                coolTime = value;
            }
        }
    }

    private void OnDisable()
    {
        // The speed-up time label is hidden whenever the entry is disabled, while OnEnable
        // re-shows the speed-up button itself.
        AddSpeedTime.gameObject.SetActive(false);
    }

    internal void SetUnlockNode(UnlockNode unlockNode)
    {
        var skill = SkillManager.Instance().Manager[unlockNode.UnlockType];
        // The speed-up seconds come from the UI_Unlock panel's current node, not from the
        // unlockNode argument; only the skill name uses the argument.
        AddSpeedTime.text = "加速" + UI_Unlock.UnlockNode.AddSpeedTime + "秒";
        AddSpeedTimeTip.text = "加速" + UI_Unlock.UnlockNode.AddSpeedTime + "秒";
        text_UnlockName.text = skill.Name;
    }

    internal void UpdateUnlockedProcess(float process, string remainTime)
    {
        image_UnlockingProcess.fillAmount = process;
        text_UnlockRemainTime.text = remainTime;
    }

    internal void SetAddSpeedCallBack(Action addSpeedCallBack)
    {
      
        this.addSpeedCallBack = addSpeedCallBack;
    }

    internal void Update()
    {
    
    }
}
