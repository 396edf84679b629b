// Stand-in for the UGUI tweener library's TweenScale, headless; written from the scripts' calls.
using UnityEngine;

/// <summary>Scales the object (localScale) from `from` to `to`.</summary>
public class TweenScale : UGUITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }
}
