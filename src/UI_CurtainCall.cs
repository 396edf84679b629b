/*
 * Full-screen curtain transition obtained lazily through UIManager. Play(true, ...) activates the
 * object and plays the clip named by InCurtainAnmStr, Play(false, ...) plays the OutCurtainAnmStr
 * clip, and each call stores the action to run when its clip finishes. EnterAnimOver and
 * ExitAnimOver run those actions; ExitAnimOver deactivates the object first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class UI_CurtainCall : AUIBase
{
    static UI_CurtainCall instance;
    [SerializeField]
    Animation CurtainCallAnimation;

    [SerializeField]
    string InCurtainAnmStr;
    [SerializeField]
    string OutCurtainAnmStr;

    internal static UI_CurtainCall Instance
    {
        get
        {
            if (instance == null)
            {
                // The instance is fetched once and cached; the lookup repeats only while it is
                // still null.
                instance = UIManager.Instance.GetUI<UI_CurtainCall>("UI_CurtainCall");
            }
            return instance;
        }
    }

    Action actionInOver;
    Action actionOutOver;

    internal void Play(bool inOrOut, Action action)
    {
        if (inOrOut)
        {
            actionInOver = action;
            gameObject.SetActive(true);
            foreach (AnimationState state in CurtainCallAnimation)
            {
                if (state.name == InCurtainAnmStr)
                {
                    CurtainCallAnimation.clip = state.clip;
                    CurtainCallAnimation.Play();
                }
            }
        }
        else
        {
            actionOutOver = action;
            // Unlike the in branch, the object is not activated here, so the out clip relies on
            // the curtain already being shown.
            foreach (AnimationState state in CurtainCallAnimation)
            {
                if (state.name == OutCurtainAnmStr)
                {
                    CurtainCallAnimation.clip = state.clip;
                    CurtainCallAnimation.Play();
                }
            }
        }
    }

    internal void EnterAnimOver()
    {
        if (actionInOver != null)
        {
            actionInOver();
        }
    }

    internal void ExitAnimOver()
    {
        gameObject.SetActive(false);
        if (actionOutOver != null)
        {
            actionOutOver();
        }
    }

    internal override int GetIndex()
    {
        return 15000;
    }

    internal override void OnAnimationExit()
    {
    }
}
