// Stand-in for the UGUI tweener library's TweenAlpha, headless; written from the scripts' calls.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades from `from` to `to`. The value is the alpha of the UI Graphic (Image, Text...) on the
/// object; without one it is just a stored number.
/// </summary>
public class TweenAlpha : UGUITweener
{
    public float from = 1f;
    public float to = 1f;

    [System.NonSerialized] private float stored = 1f;

    public float value
    {
        get
        {
            Graphic graphic = GetComponent<Graphic>();
            return graphic != null ? graphic.color.a : stored;
        }
        set
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                Color c = graphic.color;
                c.a = value;
                graphic.color = c;
            }
            else
            {
                stored = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }
}
