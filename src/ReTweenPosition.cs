/*
 * Extends TweenPosition by adding an offset on each axis on top of the base interpolated position.
 * Each offset is shaped by its own curve and scaled by the matching change value.
 */
using UnityEngine;

public class ReTweenPosition : TweenPosition {

    [SerializeField]
    private float x_change;
    [SerializeField]
    private float y_change;
    [SerializeField]
    private float z_change;
    /// <summary>
    /// The default curve rises from 0 at time 0 to 1 at time 1.
    /// </summary>
    [SerializeField]
    private AnimationCurve x_changeCure = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    [SerializeField]
    private AnimationCurve y_changeCure = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    [SerializeField]
    private AnimationCurve z_changeCure = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

    private bool isstart;
    private float countTime;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // The base step runs on the last frame too, so the tween ends on its end position.
        base.OnUpdate(factor, isFinished);
        if (!isFinished)
        {
            // countTime is reset only by PlayForward and grows with the scaled Time.deltaTime.
            countTime += Time.deltaTime;
            Vector3 offset;
            offset = new Vector3();
            if (x_change != 0)
            {
                Keyframe end = x_changeCure.keys[x_changeCure.keys.Length - 1];
                // Elapsed time is mapped onto the curve's last key time. With duration 2,
                // countTime 1 and a last key at 1, the default curve gives 0.5, so the offset is
                // half of x_change.
                offset.x = x_changeCure.Evaluate((countTime / duration) * end.time) * x_change;
            }
            if (y_change != 0)
            {
                Keyframe end = y_changeCure.keys[y_changeCure.keys.Length - 1];
                offset.y = y_changeCure.Evaluate((countTime / duration) * end.time) * y_change;
            }
            if (z_change != 0)
            {
                Keyframe end = z_changeCure.keys[z_changeCure.keys.Length - 1];
                offset.z = z_changeCure.Evaluate((countTime / duration) * end.time) * z_change;
            }
            // The offset is added after the base step, so the interpolated position is shifted
            // rather than replaced.
            value = offset + value;
        }
    }

    public override void PlayForward()
    {
        isstart = true;
        countTime = 0;
        base.PlayForward();
    }
 }
