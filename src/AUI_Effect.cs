using UnityEngine;

/// <summary>
/// A pooled UI effect: Play runs the default clip of its own Animation, and the effect returns to
/// its pool when the clip ends (at once, next frame, without an Animation).
/// </summary>
internal abstract class AUI_Effect : AMonoEntity
{
    [SerializeField]
    private UIEffectType uiEffectType;

    private bool playing;

    internal UIEffectType UIEffectType
    {
        get { return uiEffectType; }
    }

    public override void Init()
    {
        playing = false;
    }

    public override void OnDestroyed()
    {
        playing = false;
        Animation animation = GetComponent<Animation>();
        if (animation != null)
        {
            animation.Stop();
        }
    }

    internal void Play()
    {
        Animation animation = GetComponent<Animation>();
        if (animation != null)
        {
            animation.Play();
        }
        playing = true;
    }

    private void Update()
    {
        if (!playing)
        {
            return;
        }
        Animation animation = GetComponent<Animation>();
        if (animation == null || !animation.isPlaying)
        {
            DestroyEntity();
        }
    }
}
