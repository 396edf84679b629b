/*
 * One unlock slot in the skill panel. InitUnlock stores a getter for the slot's UnlockNode, then
 * shows one of three buttons: in progress when SkillManager holds a start time for the node's
 * type, can-unlock when crystals cover the cost, and cannot-unlock otherwise. The panel's
 * per-frame UpdateUnlock feeds progress, or on success pulls the next node from the getter.
 * OnUpgrade starts an unlock through SkillManager, and OpenGuide shows the crystal-unlock guide
 * while that tutorial is pending.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Unlock : MonoBehaviour
{
    [SerializeField] Btn_CannotUnlocked Btn_CannotUnlocked;
    [SerializeField] Btn_CanUnlocked Btn_CanUnlocked;
    [SerializeField] Btn_Unlocking Btn_Unlocking;
    UI_SkillPanel UI_SkillPanel;
    /// <summary>
    /// Supplies the node this slot should show, or null when there is none.
    /// </summary>
    internal delegate UnlockNode CountDown();

    UnlockNode unlockNode;
    CountDown countDown;
    Action<ISkill> selected;
    UI_Guide uI_Guide;
    public void SetPanel(UI_SkillPanel uI_SkillPanel)
    {
        UI_SkillPanel = uI_SkillPanel;
    }
    internal UnlockNode UnlockNode
    {
        get { return unlockNode; }
    }
    /// <summary>
    /// Without a node, nothing changes. Otherwise it re-checks the guide, then picks the button.
    /// </summary>
    internal void UpdateData()
    {
        if (unlockNode == null)
        {
            return;
        }
        OpenGuide(true);
        if (SkillManager.Instance().NowDateTime.ContainsKey(unlockNode.UnlockType))
        {
            Btn_Unlocking.gameObject.SetActive(true);
            Btn_CannotUnlocked.gameObject.SetActive(false);
            Btn_CanUnlocked.gameObject.SetActive(false);
            Btn_Unlocking.SetUnlockNode(UnlockNode);
            Btn_Unlocking.SetAddSpeedCallBack(OnAddSpeed);
        }
        else
        {
            // The cost check is inclusive: 50 crystals against a cost of 50 shows the can-unlock
            // button.
            if (PlayerInfo.Instance().Crystals >= UnlockNode.UnlockCrystals)
            {
                Btn_Unlocking.gameObject.SetActive(false);
                Btn_CannotUnlocked.gameObject.SetActive(false);
                Btn_CanUnlocked.gameObject.SetActive(true);
                Btn_CanUnlocked.SetUnlockNode(UnlockNode);
            }
            else
            {
                Btn_CannotUnlocked.gameObject.SetActive(true);
                Btn_Unlocking.gameObject.SetActive(false);
                Btn_CanUnlocked.gameObject.SetActive(false);
                Btn_CannotUnlocked.SetUnlockNode(UnlockNode);
            }
        }
    }

    internal void SetInfoCallBack(Action<ISkill> selected)
    {
        this.selected = selected;
    }
    internal void ShowInfo()
    {
        if (selected != null)
        {
            // Looks up the skill for this slot's unlock type and passes it to the panel's
            // selection callback.
            var skill = SkillManager.Instance().Manager[UnlockNode.UnlockType];
            selected(skill);
        }
    }

    /// <summary>
    /// Calls the getter immediately. A null node leaves the buttons as they were.
    /// </summary>
    internal void InitUnlock(CountDown countDown)
    {
        this.countDown = countDown;
        unlockNode = this.countDown();
        if (UnlockNode == null)
        {
            return;
        }
        UpdateData();
    }
    /// <summary>
    /// Re-reads the node whenever the slot is re-enabled, which catches changes made while it was
    /// hidden. Before the first InitUnlock there is no getter, so nothing happens.
    /// </summary>
    private void OnEnable()
    {
        if (countDown != null)
        {
            InitUnlock(countDown);
        }
    }

    internal void UpdateUnlock(UnlockInfo unlockInfo)
    {
        if (UnlockNode == null)
        {
            return;
        }
        // An inactive in-progress button gets no Update calls from Unity, so it is driven by hand
        // here while its iscooling flag is set.
        if (!Btn_Unlocking.gameObject.activeInHierarchy)
        {
            if (Btn_Unlocking.iscooling)
            {
                Btn_Unlocking.Update();
            }
        }

        TimeSpan remainTime = SkillManager.Instance().GetRemainTime(UnlockNode.UnlockType);
        if (unlockInfo.unlockStateType == UnlockStateType.UnLockSuccess)
        {
            if (countDown != null)
            {
                unlockNode = countDown();
                UpdateData();
            }
        }
        else if (unlockInfo.unlockStateType == UnlockStateType.Unlocking)
        {
            // Example: an UnlockTime of 600 with 150 seconds left gives (600 - 150) / 600 = 0.75,
            // and the text shows the 150 seconds formatted by PublicTools.
            float processValue = (UnlockNode.UnlockTime - (float)(remainTime.TotalSeconds)) / UnlockNode.UnlockTime;
            string timeText = PublicTools.TransTimeSecondIntToString((int)(remainTime.TotalSeconds));
            Btn_Unlocking.UpdateUnlockedProcess(processValue, timeText);
        }
    }

    private void OnAddSpeed()
    {
        // Sends AddSpeedTime as a share of the full UnlockTime.
        float value = UnlockNode.AddSpeedTime / UnlockNode.UnlockTime;
        SkillManager.Instance().AddSpeedUnlockSkill(value, UnlockNode.UnlockType);
    }

    internal bool OnUpgrade()
    {
        // Starts the unlock stamped with the current local time. On success it closes and
        // completes any open guide and redraws the buttons; when SkillManager refuses, nothing
        // changes here.
        EventUnlock eventUnlock = new EventUnlock(unlockNode.UnlockType, DateTime.Now, false);
        if (SkillManager.Instance().UpgradeSkill(eventUnlock))
        {
            if (uI_Guide)
            {
                uI_Guide.Exit();
                uI_Guide.Complete();
            }
            Debug.Log("解锁");
            UpdateData();

            return true;
        }
        return false;
    }
    /// <summary>
    /// Opening requires all of these: the crystal-unlock guide is unfinished, the crystal guide is
    /// finished, this slot has a node it can afford, and the slot is active. Closing only exits the
    /// guide and keeps the reference.
    /// </summary>
    public void OpenGuide(bool open)
    {
        if (open)
        {
            if (!PlayerInfo.Instance().IsCompleteCrystalUnlockGuide)
            {
                if (PlayerInfo.Instance().IsCompleteCrystalGuide)
                {
                    if (UnlockNode == null)
                    {
                        return;
                    }
                    if (UnlockNode.UnlockCrystals <= PlayerInfo.Instance().Crystals)
                    {
                        if (gameObject.activeInHierarchy)
                        {
                            uI_Guide = UIManager.Instance.GetUI<UI_Guide>("UITips_CrystalUnlock");
                            uI_Guide.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
        else
        {
            if (uI_Guide)
            {
                uI_Guide.Exit();
            }
        }
    }
    private void OnDisable()
    {
        // Exits the guide when the slot is disabled.
        if (uI_Guide != null)
        {
            uI_Guide.Exit();
        }
    }
}
