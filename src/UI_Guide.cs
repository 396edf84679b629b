/*
 * Plays a guide tip's open, follow-up and close animations by picking named states from guideAnim.
 * It also records on PlayerInfo that the guide selected by guideType is complete. OnEnable starts
 * the open animation each time the object is enabled, EnterOver and Exit switch to the later
 * clips, and Complete sets the flag for Gold, Crystal or Unlock.
 */
using System;
using UnityEngine;

class UI_Guide : AUIBase
{


    [SerializeField]
    private Animation guideAnim;
    [SerializeField]
    GuideType guideType;
    Action Action;
    private void OnEnable()
    {
        // Finds the state by name and makes its clip the default, because Play() with no argument
        // plays guideAnim.clip.
        foreach (AnimationState state in guideAnim)
        {
            if (state.name == "UIAnim_Tips_Open")
            {
                guideAnim.clip = state.clip;
                PublicTools.RestoreAnimation(guideAnim, "UIAnim_Tips_Open");//恢复关键帧
                guideAnim.Play();
            }
        }
    }

    public void EnterOver()
    {
        // Plays whichever of the two follow-up states this Animation holds.
        foreach (AnimationState state in guideAnim)
        {
            if (state.name == "UIAnim_Tips_GoldLevelUp")
            {
                guideAnim.clip = state.clip;
                guideAnim.Play();
            }
            if (state.name == "UIAnim_Tips_CrystalUnlock")
            {
                guideAnim.clip = state.clip;
                guideAnim.Play();
            }
        }
    }

    public void Exit()
    {
        // The close clip plays only while the object is active in the hierarchy.
        if (this.gameObject.activeInHierarchy)
        {
            foreach (AnimationState state in guideAnim)
            {
                if (state.name == "UIAnim_Tips_Close")
                {
                    Debug.Log("tuichu");
                    guideAnim.clip = state.clip;
                    guideAnim.Play();
                }
            }
        }

    }

    public void Complete()
    {
        // Any other guide type leaves every flag untouched.
        switch (guideType)
        {
            case GuideType.Gold:
                PlayerInfo.Instance().IsCompleteGoldGuide = true;
                break;
            case GuideType.Crystal:
                PlayerInfo.Instance().IsCompleteCrystalGuide = true;
                break;
            case GuideType.Unlock:
                PlayerInfo.Instance().IsCompleteCrystalUnlockGuide = true;
                break;
            default:
                break;
        }
    }

    public void SetFinishCallBack(Action action)
    {
        Action = action;
    }

    internal override int GetIndex()
    {
        return 399;
    }

    internal override void OnAnimationExit()
    {

    }
}
