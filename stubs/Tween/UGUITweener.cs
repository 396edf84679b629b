// Stand-in for the UGUI tweener library's UGUITweener base class (NGUI-style tweens for UGUI), headless; written from the scripts' calls.
using System;
using UnityEngine;

/// <summary>
/// Base of the tweeners. While enabled, a tweener plays: each Update it moves its factor with
/// Time.deltaTime from 0 towards 1 over `duration` seconds (towards 0 when played in reverse),
/// after waiting `delay` seconds once per start, and calls OnUpdate(factor, false). At the end of
/// a Once play it calls Sample(end, true), disables itself and runs the finished callback once.
/// Enabling a tweener plays it on from its current point; ResetToBeginning puts it back to the start.
/// </summary>
public abstract class UGUITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    /// <summary>Once stops at the end; Loop starts again from the beginning; PingPong turns around.</summary>
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay = 0f;

    // Runtime state only (not copied when an object is cloned). All start at zero: factor 0,
    // playing forward, no delay waited yet.
    [NonSerialized] private float factor;
    [NonSerialized] private bool reverse;
    [NonSerialized] private float waited;
    [NonSerialized] private Action onFinished;

    /// <summary>Applies the tween at factor (0 = start value, 1 = end value).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Applies the tween at once at the given factor, clamped to 0..1.</summary>
    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    /// <summary>Plays from the current point towards the end (forward) or the start (reverse).</summary>
    public void Play(bool forward)
    {
        reverse = !forward;
        enabled = true;
    }

    public virtual void PlayForward()
    {
        Play(true);
    }

    /// <summary>
    /// Goes back to the start of the current direction (factor 0 forward, 1 reverse), applies it,
    /// and waits the delay again on the next play. Does not start or stop playing.
    /// </summary>
    public void ResetToBeginning()
    {
        factor = reverse ? 1f : 0f;
        waited = 0f;
        Sample(factor, false);
    }

    /// <summary>Replaces the finished callback; it runs once each time a Once play reaches its end.</summary>
    public void SetOnFinished(Action callback)
    {
        onFinished = callback;
    }

    /// <summary>Makes the start value the object's current value (each tweener overrides).</summary>
    public virtual void SetStartToCurrentValue()
    {
    }

    /// <summary>Makes the end value the object's current value (each tweener overrides).</summary>
    public virtual void SetEndToCurrentValue()
    {
    }

    /// <summary>
    /// Gets the T on go (adds one if missing), sets duration and delay and plays it forward from
    /// factor 0 as a Once tween. The caller sets its from/to values.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UGUITweener
    {
        UGUITweener found = go.GetComponent<T>();
        T comp = found != null ? (T)found : go.AddComponent<T>();
        comp.duration = duration;
        comp.delay = delay;
        comp.style = Style.Once;
        comp.factor = 0f;
        comp.reverse = false;
        comp.waited = 0f;
        comp.enabled = true;
        return comp;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (waited < delay)
        {
            waited += dt;
            if (waited <= delay)
            {
                return;
            }
            // Only the part of this frame after the delay moves the tween.
            dt = waited - delay;
        }

        float step = duration > 0f ? dt / duration : 1f;
        factor += reverse ? -step : step;

        if (style == Style.Loop)
        {
            factor -= (float)Math.Floor(factor);
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1f)
            {
                factor = 2f - factor;
                reverse = true;
            }
            else if (factor < 0f)
            {
                factor = -factor;
                reverse = false;
            }
        }
        else if (reverse ? factor <= 0f : factor >= 1f)
        {
            factor = reverse ? 0f : 1f;
            Sample(factor, true);
            enabled = false;
            Action callback = onFinished;
            if (callback != null)
            {
                callback();
            }
            return;
        }

        Sample(factor, false);
    }
}
