using System;
using UnityEngine;

/// <summary>
/// Moves a target along a quadratic Bezier curve from a start point to an end point, bending
/// towards a second point (the start plus an offset), in During seconds after a delay. At the end
/// it calls the finished callback and returns to its pool.
/// </summary>
internal class MovePath : AMonoEntity
{
    /// <summary>
    /// Defaults for each use; SetSecondPointOffSet and During override them until the next Init.
    /// </summary>
    [SerializeField]
    private Vector3 secondPointOffSet;
    [SerializeField]
    private float during = 1f;

    private Transform target;
    private Vector3 from;
    private Vector3 end;
    private Vector3 offset;
    private float time;
    private float delay;
    private float elapsed;
    private bool playing;
    private Action onFinished;

    internal float During
    {
        set { time = value; }
    }

    public override void Init()
    {
        offset = secondPointOffSet;
        time = during;
        delay = 0;
        playing = false;
        onFinished = null;
    }

    public override void OnDestroyed()
    {
        playing = false;
        onFinished = null;
        target = null;
    }

    internal void SetTarget(Transform target)
    {
        this.target = target;
    }

    internal void SetFromPointAndEndPoint(Vector3 from, Vector3 end)
    {
        this.from = from;
        this.end = end;
    }

    internal void SetSecondPointOffSet(Vector3 offset)
    {
        this.offset = offset;
    }

    internal void SetDelay(float delay)
    {
        this.delay = delay;
    }

    internal void SetOnFinished(Action onFinished)
    {
        this.onFinished = onFinished;
    }

    internal void Play()
    {
        elapsed = 0;
        playing = true;
        target.position = from;
    }

    private void Update()
    {
        if (!playing)
        {
            return;
        }
        if (!target)
        {
            DestroyEntity();
            return;
        }
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : (elapsed >= delay ? 1 : 0);
        Vector3 second = from + offset;
        float u = 1 - t;
        target.position = u * u * from + 2 * u * t * second + t * t * end;
        if (t >= 1)
        {
            playing = false;
            Action finished = onFinished;
            onFinished = null;
            if (finished != null)
            {
                finished();
            }
            DestroyEntity();
        }
    }
}
