// Stand-in for the UGUI tweener library's TweenPosition, headless; written from the scripts' calls.
using UnityEngine;

/// <summary>
/// Moves the object from `from` to `to`. With worldSpace false (the default) the values are the
/// localPosition; Bullet.cs sets from/to from world `.position`s, so its tracer prefabs set
/// worldSpace true (it makes no difference when the object has no parent).
/// </summary>
public class TweenPosition : UGUITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace = false;

    /// <summary>The object's current position (world or local, per worldSpace).</summary>
    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace)
            {
                transform.position = value;
            }
            else
            {
                transform.localPosition = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }
}
