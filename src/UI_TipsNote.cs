/*
 * Tips popup ranked 1000 for UIManager's sibling ordering, so it draws above lower-ranked screens.
 * ShowInfo activates it and, only when the skill differs from the last one shown, swaps in the
 * description and restarts the animation.
 */
using UnityEngine;
using UnityEngine.UI;

internal class UI_TipsNote : AUIBase
{
    [SerializeField] Text text;
    [SerializeField] string defaultText;
    ISkill nowSkill;
    internal override int GetIndex()
    {
        return 1000;
    }
    public void Init()
    {
        text.text = defaultText;
        this.GetComponent<Animation>().Play();
    }
    internal void ShowInfo(ISkill skill)
    {
        gameObject.SetActive(true);
        if (nowSkill != skill)
        {
            nowSkill = skill;
            text.text = skill.Description;
            this.GetComponent<Animation>().Stop();
            this.GetComponent<Animation>().Play();
        }
    }
    /// <summary>
    /// Clearing nowSkill here and on animation exit lets the same skill show again with a fresh
    /// animation.
    /// </summary>
    private void OnDisable()
    {
        nowSkill = null;
    }
    internal override void OnAnimationExit()
    {
        nowSkill = null;
    }
}
