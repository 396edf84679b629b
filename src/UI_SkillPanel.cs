/*
 * Skill upgrade panel with four tabs. The ATK, Toughness and Economics toggles fill the UI_Skill
 * rows from getSkillCallBack, and the Special toggle swaps to an unlock view whose two UI_Unlock
 * slots pull left and right UnlockNodes from getUnlockCallBack. Awake links every row back to this
 * panel, subscribes to coin and crystal changes and pre-fills the rows; Init then registers the
 * toggles with the ToggleGroup and selects ATK. Each frame, Update polls SkillManager's pending
 * left and right unlocks and pushes progress or completion into matching rows and slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_SkillPanel : MonoBehaviour
{
    [SerializeField] Transform SkillScrollView;
    [SerializeField] Transform UnlockScrollView;
    [SerializeField] Toggle ToggleAtk;
    [SerializeField] Toggle ToggleToughness;
    [SerializeField] Toggle ToggleEconomics;
    [SerializeField] Toggle ToggleSpecial;
    /// <summary>
    /// Both arrays are found once in Awake, including inactive children. The unlock code indexes
    /// slots 0 and 1, so at least two UI_Unlock children are expected.
    /// </summary>
    UI_Skill[] panelSkillContents;
    UI_Unlock[] panelUnlock;
    [SerializeField] Transform NoUnlockSkill;
    Action<ISkill> showSkillTips;
    Func<SkillType, List<ISkill>> getSkillCallBack;
    /// <summary>
    /// Called with true for the left slot and false for the right. A null result means that slot
    /// has nothing to unlock.
    /// </summary>
    Func<bool, UnlockNode> getUnlockCallBack;
    /// <summary>
    /// If this arrives after Awake, the pre-fill there is skipped, because UpdateSkill returns
    /// early while getSkillCallBack is null.
    /// </summary>
    internal void SetSkillAndUnlockCallBack(Func<SkillType, List<ISkill>> getSkillCallBack, Func<bool, UnlockNode> getUnlockCallBack)
    {
        this.getSkillCallBack = getSkillCallBack;
        this.getUnlockCallBack = getUnlockCallBack;
    }
    private void Awake()
    {
        panelSkillContents = GetComponentsInChildren<UI_Skill>(true);
        panelUnlock = GetComponentsInChildren<UI_Unlock>(true);
        foreach (var skill in panelSkillContents)
        {
            skill.SetPanel(this);
            skill.SetInfoCallBack(Selected);
        }
        foreach (var unlock in panelUnlock)
        {
            unlock.SetPanel(this);
            unlock.SetInfoCallBack(Selected);
        }
        // Coin changes refresh the skill rows, and crystal changes refresh both the skill rows and
        // the unlock slots.
        PlayerInfo.Instance().cointUpdate += AddGoldUpdate;
        PlayerInfo.Instance().crystalUpdate += AddGoldUpdate;
        PlayerInfo.Instance().crystalUpdate += AddCrystalUpdate;
        // Fills rows for the casts of 4, 3, 2 and 1 in turn. Each pass overwrites the same rows,
        // so they finish with the last type's skills, except rows past its count, which keep
        // earlier data.
        for (int i = 4; i > 0; i--)
        {
            UpdateSkill((SkillType)i);
        }
        ToggleAtk.onValueChanged.AddListener(OnUpdateUiAtk);
        ToggleToughness.onValueChanged.AddListener(OnUpdateUiToughness);
        ToggleEconomics.onValueChanged.AddListener(OnUpdateUiEconomics);
        ToggleSpecial.onValueChanged.AddListener(OnUpdateUiSpecial);
    }
    /// <summary>
    /// OnDisable undoes the registration, so Init has to run each time the panel is shown.
    /// </summary>
    internal void Init()
    {
        ToggleGroup toggleGroup = GetComponent<ToggleGroup>();
        toggleGroup.RegisterToggle(ToggleAtk);
        toggleGroup.RegisterToggle(ToggleToughness);
        toggleGroup.RegisterToggle(ToggleEconomics);
        toggleGroup.RegisterToggle(ToggleSpecial);
        // Turning every toggle off first makes setting ATK on a real change, so its onValueChanged
        // fires and fills the rows even when ATK was already selected.
        toggleGroup.SetAllTogglesOff();
        ToggleAtk.isOn = true;
    }
    private void OnDisable()
    {
        ToggleGroup toggleGroup = GetComponent<ToggleGroup>();
        toggleGroup.UnregisterToggle(ToggleAtk);
        toggleGroup.UnregisterToggle(ToggleToughness);
        toggleGroup.UnregisterToggle(ToggleEconomics);
        toggleGroup.UnregisterToggle(ToggleSpecial);
        // Closes the level-up tips so they do not outlive the panel.
        UIManager.Instance.CloseUI("UITips_GoldLevelUp");
        UIManager.Instance.CloseUI("UITips_CrystalLevelUP");
    }
    internal void OpenGuide(bool open)
    {
        foreach (var item in panelSkillContents)
        {
            item.OpenGuide(open);
        }
        foreach (var unlock in panelUnlock)
        {
            unlock.OpenGuide(open);
        }
    }
    void AddCrystalUpdate()
    {
        foreach (var unlock in panelUnlock)
        {
            unlock.UpdateData();
        }
    }

    private void AddGoldUpdate()
    {
        foreach (var item in panelSkillContents)
        {
            item.UpdateData(item.Skill);
        }
    }

    /// <summary>
    /// Clears every row when Special opens. Both unlock slots then re-query their node on every
    /// change, whether the tab turns on or off.
    /// </summary>
    private void OnUpdateUiSpecial(bool isOn)
    {
        if (isOn)
        {
            for (int i = 0; i < panelSkillContents.Length; i++)
            {
                panelSkillContents[i].UpdateData(null);
            }
        }
        ToggleSpecial.graphic.gameObject.SetActive(isOn);
        SkillScrollView.gameObject.SetActive(!isOn);
        UnlockScrollView.gameObject.SetActive(isOn);
        // The left slot is queried first, so its getter sees the right slot's visibility from
        // before. Example: both nodes null with the right slot active: the left getter hides its
        // slot and leaves the placeholder off, then the right getter hides its slot, sees the left
        // one hidden and shows the placeholder.
        panelUnlock[0].InitUnlock(GetNowLeftUnlockNode);
        panelUnlock[1].InitUnlock(GetNowRightUnlockNode);
    }

    internal void SetTipsCallBack(Action<ISkill> showSkillTips)
    {
        this.showSkillTips = showSkillTips;
    }
    /// <summary>
    /// A null node hides this slot and shows the placeholder only if the other slot is hidden too;
    /// a node shows the slot and hides the placeholder. Without getUnlockCallBack it returns null
    /// and changes nothing.
    /// </summary>
    UnlockNode GetNowLeftUnlockNode()
    {
        UnlockNode result = null;
        if (getUnlockCallBack != null)
        {
            result = getUnlockCallBack(true);
            if (result == null)
            {
                panelUnlock[0].gameObject.SetActive(false);
                if (!panelUnlock[1].gameObject.activeInHierarchy)
                {
                    NoUnlockSkill.gameObject.SetActive(true);
                }
            }
            else
            {
                panelUnlock[0].gameObject.SetActive(true);
                NoUnlockSkill.gameObject.SetActive(false);
            }
        }

        return result;
    }
    UnlockNode GetNowRightUnlockNode()
    {
        UnlockNode result = null;
        if (getUnlockCallBack != null)
        {
            result = getUnlockCallBack(false);
            if (result == null)
            {
                panelUnlock[1].gameObject.SetActive(false);
                if (!panelUnlock[0].gameObject.activeInHierarchy)
                {
                    NoUnlockSkill.gameObject.SetActive(true);
                }
            }
            else
            {
                panelUnlock[1].gameObject.SetActive(true);
                NoUnlockSkill.gameObject.SetActive(false);
            }
        }

        return result;
    }

    /// <summary>
    /// Each tab handler sets both scroll views, so whichever handler runs last during a switch
    /// decides which view stays visible.
    /// </summary>
    private void OnUpdateUiEconomics(bool isOn)
    {
        NoUnlockSkill.gameObject.SetActive(false);
        ToggleEconomics.graphic.gameObject.SetActive(isOn);
        SkillScrollView.gameObject.SetActive(isOn);
        UnlockScrollView.gameObject.SetActive(!isOn);
        if (isOn)
        {
            UpdateSkill(SkillType.Economics);
        }
    }

    /// <summary>
    /// Shared by every row and unlock slot. It does nothing until SetTipsCallBack has been called.
    /// </summary>
    private void Selected(ISkill des)
    {
        if (showSkillTips != null)
        {
            showSkillTips(des);
        }
    }

    private void OnUpdateUiToughness(bool isOn)
    {
        NoUnlockSkill.gameObject.SetActive(false);
        ToggleToughness.graphic.gameObject.SetActive(isOn);
        SkillScrollView.gameObject.SetActive(isOn);
        UnlockScrollView.gameObject.SetActive(!isOn);
        if (isOn)
        {
            UpdateSkill(SkillType.Toughness);
        }
    }
    /// <summary>
    /// Only rows with an index below the list's count are updated, so 3 skills and 5 rows update
    /// rows 0 to 2. Each filled row also gets a callback that re-runs this method and an action
    /// that switches to the Special tab.
    /// </summary>
    void UpdateSkill(SkillType skillType)
    {
        if (getSkillCallBack != null)
        {
            var skillArray = getSkillCallBack(skillType);
            for (int i = 0; i < panelSkillContents.Length; i++)
            {
                if (i < skillArray.Count)
                {
                    panelSkillContents[i].SetUpdateCallBack(UpdateSkill);
                    panelSkillContents[i].SetGoUnLockCallBack(() =>
                    {
                        ToggleSpecial.isOn = true;
                    });
                    panelSkillContents[i].UpdateData(skillArray[i]);
                }
            }
        }
    }
    private void OnUpdateUiAtk(bool isOn)
    {
        NoUnlockSkill.gameObject.SetActive(false);
        ToggleAtk.graphic.gameObject.SetActive(isOn);
        SkillScrollView.gameObject.SetActive(isOn);
        UnlockScrollView.gameObject.SetActive(!isOn);
        if (isOn)
        {
            UpdateSkill(SkillType.ATK);
        }
    }

    /// <summary>
    /// Asks SkillManager to advance the unlock for this type and stops on Error. Slots holding the
    /// type receive the new state, and on UnLockSuccess any row showing a skill of exactly that
    /// runtime type refreshes its unlocked state.
    /// </summary>
    private void UpdateLockedSkill(Type type)
    {
        UnlockInfo unlockInfo = SkillManager.Instance().UnlockUpdate(type);
        if (unlockInfo.unlockStateType == UnlockStateType.Error)
        {
            return;
        }
        foreach (var unlock in panelUnlock)
        {
            if (unlock.UnlockNode != null && unlock.UnlockNode.UnlockType == type)
            {
                unlock.UpdateUnlock(unlockInfo);
            }
        }
        if (unlockInfo.unlockStateType == UnlockStateType.UnLockSuccess)
        {
            foreach (var item in panelSkillContents)
            {
                if (item.Skill != null && item.Skill.GetType() == type)
                {
                    item.UpdateUnlock();
                }
            }
        }
    }
    /// <summary>
    /// Runs every frame while enabled, so unlock timers advance and display without any input. Each
    /// side is skipped when SkillManager reports null for it.
    /// </summary>
    private void Update()
    {
        Type typeLeft = SkillManager.Instance().LeftUnlock;
        Type typeRight = SkillManager.Instance().RightUnlock;
        if (typeLeft != null)
        {
            UpdateLockedSkill(typeLeft);
        }
        if (typeRight != null)
        {
            UpdateLockedSkill(typeRight);
        }
    }
}
