using UnityEngine;

/// <summary>
/// Base of every screen under the UIManager canvas.
/// </summary>
public abstract class AUIBase : MonoBehaviour
{
    /// <summary>
    /// Draw order among the screens: higher indexes draw on top.
    /// </summary>
    internal abstract int GetIndex();

    /// <summary>
    /// Called once when a clip started by PlayAnimation has ended.
    /// </summary>
    internal abstract void OnAnimationExit();

    internal void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the named clip on this screen's own Animation and calls OnAnimationExit when it stops
    /// playing (at once, next frame, if there is no such clip). A newer call replaces the wait.
    /// </summary>
    protected void PlayAnimation(string clipName)
    {
        Animation animation = GetComponent<Animation>();
        if (animation != null)
        {
            animation.Play(clipName);
        }
        UIAnimationWatcher watcher = GetComponent<UIAnimationWatcher>();
        if (watcher == null)
        {
            watcher = gameObject.AddComponent<UIAnimationWatcher>();
        }
        watcher.Watch(this, animation, clipName);
    }
}

/// <summary>
/// Added beside a screen by AUIBase.PlayAnimation: a screen may declare its own Update, which would
/// hide one in AUIBase.
/// </summary>
internal class UIAnimationWatcher : MonoBehaviour
{
    private AUIBase screen;
    private Animation animation;
    private string clipName;

    internal void Watch(AUIBase screen, Animation animation, string clipName)
    {
        this.screen = screen;
        this.animation = animation;
        this.clipName = clipName;
    }

    private void Update()
    {
        if (screen == null)
        {
            return;
        }
        AnimationState state = animation != null ? animation[clipName] : null;
        if (state == null || !state.enabled)
        {
            AUIBase ended = screen;
            screen = null;
            ended.OnAnimationExit();
        }
    }
}
