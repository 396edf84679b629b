using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "+N" shown over a skill button after an upgrade (UIEffectType.LevelUpSuccess).
/// </summary>
internal class UI_LevelSuccess : AUI_Effect
{
    [SerializeField]
    private Text title;

    internal void Play(string title)
    {
        this.title.text = title;
        Play();
    }
}
