// Stand-in for the UGUI tweener library's TweenRotation, headless; written from the scripts' calls.
using UnityEngine;

/// <summary>
/// Turns the object (localRotation) from the euler angles `from` to `to`. The angles themselves
/// are interpolated, so 0 to 360 makes one full turn (with style Loop, a steady spin).
/// </summary>
public class TweenRotation : UGUITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(from + (to - from) * factor);
    }
}
