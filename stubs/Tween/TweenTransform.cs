// Stand-in for the UGUI tweener library's TweenTransform, headless; written from the scripts' calls.
using UnityEngine;

/// <summary>
/// Moves, turns and scales the object between the Transforms `from` and `to`: world position,
/// rotation (each euler angle the short way round) and localScale. Without both ends it does nothing.
/// </summary>
public class TweenTransform : UGUITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (from == null || to == null)
        {
            return;
        }
        transform.position = from.position + (to.position - from.position) * factor;
        Vector3 a = from.eulerAngles;
        Vector3 b = to.eulerAngles;
        transform.rotation = Quaternion.Euler(LerpAngle(a.x, b.x, factor), LerpAngle(a.y, b.y, factor), LerpAngle(a.z, b.z, factor));
        transform.localScale = from.localScale + (to.localScale - from.localScale) * factor;
    }

    private static float LerpAngle(float a, float b, float t)
    {
        float delta = (b - a) % 360f;
        if (delta > 180f)
        {
            delta -= 360f;
        }
        else if (delta < -180f)
        {
            delta += 360f;
        }
        return a + delta * t;
    }
}
