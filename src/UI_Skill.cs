/*
 * One skill slot in the upgrade panel, showing one of four buttons: locked, maxed, unaffordable or
 * upgradable. UpdateData chooses from SkillManager's unlocked list, Level plus TempLevel against
 * MaxLevel, and the player's money, where in a game the price is gold for the current TempLevel
 * and outside it crystals for the current Level. OnUpgrade takes the gain text first, asks
 * SkillManager to upgrade, and on success redraws and completes any tutorial guide. OpenGuide
 * fetches that guide for ATK skills until the matching guide is completed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Skill : MonoBehaviour
{
    internal ISkill Skill
    {
        get
        {
            return this.skill;
        }
    }

    public void SetPanel(UI_SkillPanel uI_SkillPanel)
    {
        this.UI_SkillPanel = uI_SkillPanel;
    }

    internal void UpdateData(ISkill Skill)
    {
        // A null skill leaves the slot untouched, including the stored skill.
        if (Skill == null)
        {
            return;
        }
        // Locked when the skill's type is not in NowSkillList; no price or value is shown.
        if (!SkillManager.Instance().NowSkillList.Contains(Skill.GetType()))
        {
            this.skill = Skill;
            this.btn_CanLevelUp.gameObject.SetActive(false);
            this.btn_CannotLevelUp.gameObject.SetActive(false);
            this.btn_Locked.gameObject.SetActive(true);
            this.btn_Max.gameObject.SetActive(false);
            return;
        }
        // The check uses the sum, e.g. Level 3 plus TempLevel 2 with MaxLevel 5 counts as maxed,
        // in or out of a game.
        if (Skill.TempLevel + Skill.Level >= Skill.MaxLevel)
        {
            this.skill = Skill;
            this.btn_CanLevelUp.gameObject.SetActive(false);
            this.btn_CannotLevelUp.gameObject.SetActive(false);
            this.btn_Locked.gameObject.SetActive(false);
            this.btn_Max.gameObject.SetActive(true);
            string nowValue = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel));
            string skillName = Skill.Name;
            MaxShowInfo maxShowInfo = new MaxShowInfo(nowValue, skillName);
            this.btn_Max.SetBtnData(maxShowInfo);
            return;
        }
        int crystals = PlayerInfo.Instance().Crystals;
        int golds = PlayerInfo.Instance().Golds;
        bool affordable = false;
        int price = 0;
        // In a game, if GetTempLevelGolds(TempLevel) is 50, then 49 gold is unaffordable and 50 is
        // enough; outside a game the same rule uses crystals and GetLevelCrystals(Level).
        if (GameData.inGame)
        {
            price = Skill.GetTempLevelGolds(Skill.TempLevel);
            if (golds < Skill.GetTempLevelGolds(Skill.TempLevel))
            {
                affordable = false;
            }
            else
            {
                affordable = true;
            }
        }
        else
        {
            price = Skill.GetLevelCrystals(Skill.Level);
            if (crystals < Skill.GetLevelCrystals(Skill.Level))
            {
                affordable = false;
            }
            else
            {
                affordable = true;
            }
        }
        if (!affordable)
        {
            this.skill = Skill;
            this.btn_CanLevelUp.gameObject.SetActive(false);
            this.btn_CannotLevelUp.gameObject.SetActive(true);
            this.btn_Locked.gameObject.SetActive(false);
            this.btn_Max.gameObject.SetActive(false);
            // The guide is still offered here; OpenGuide itself checks the gold price in a game.
            this.OpenGuide(true);
            string nowValue = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel));
            string nextValue = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel + 1));
            string skillName = Skill.Name;
            string priceText = PublicTools.TransNumPointIntToString(price);
            CanUpdateShowInfo cannotShowInfo = new CanUpdateShowInfo(priceText, nowValue, nextValue, skillName);
            this.btn_CannotLevelUp.SetBtnData(cannotShowInfo);
            return;
        }
        // The upgradable state is re-entered and the guide reopened only when the skill changed or
        // the button is hidden; otherwise only its data is refreshed.
        if (this.skill != Skill || !this.btn_CanLevelUp.gameObject.activeInHierarchy)
        {
            this.skill = Skill;
            this.btn_CanLevelUp.gameObject.SetActive(true);
            this.btn_CannotLevelUp.gameObject.SetActive(false);
            this.btn_Locked.gameObject.SetActive(false);
            this.btn_Max.gameObject.SetActive(false);
            this.OpenGuide(true);
        }
        string canNowValue = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel));
        string canNextValue = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel + 1));
        string canSkillName = Skill.Name;
        string canPriceText = PublicTools.TransNumPointIntToString(price);
        CanUpdateShowInfo canShowInfo = new CanUpdateShowInfo(canPriceText, canNowValue, canNextValue, canSkillName);
        this.btn_CanLevelUp.SetBtnData(canShowInfo);
    }

    internal void SetGoUnLockCallBack(Action action)
    {
        this.btn_Locked.SetUnlockSelectAction(action);
    }

    internal void SetUpdateCallBack(Action<SkillType> action)
    {
        this.UpdateCallBack = action;
    }

    internal void SetInfoCallBack(Action<ISkill> selected)
    {
        this.selected = selected;
    }

    internal void ShowTips()
    {
        if (this.selected != null)
        {
            this.selected(this.Skill);
        }
    }

    internal void UpdateUnlock()
    {
        this.UpdateData(this.Skill);
    }

    /// <summary>
    /// In a game the step is measured from Level plus TempLevel, outside from Level alone. A
    /// non-int value is cast to float and shown with two decimals, e.g. 1.5 to 1.75 gives +0.25.
    /// </summary>
    private string GetAdd()
    {
        object increase = null;
        object nowValue;
        object nextValue;
        if (GameData.inGame)
        {
            nowValue = this.Skill.GetValue(this.Skill.Level + this.Skill.TempLevel);
            nextValue = this.Skill.GetValue(this.Skill.Level + this.Skill.TempLevel + 1);
        }
        else
        {
            nowValue = this.Skill.GetValue(this.Skill.Level);
            nextValue = this.Skill.GetValue(this.Skill.Level + 1);
        }
        if (!(nowValue is int))
        {
            increase = (float)nextValue - (float)nowValue;
            return "+" + ((float)increase).ToString("0.00");
        }
        increase = (int)nextValue - (int)nowValue;
        return "+" + PublicTools.TransNumPointIntToString(increase);
    }

    internal string OnUpgrade()
    {
        // Taken before upgrading, since a successful upgrade changes the levels it reads.
        string add = this.GetAdd();
        EventTemp e = new EventTemp(this.Skill.GetType());
        if (SkillManager.Instance().UpgradeSkill(e))
        {
            this.UpdateData(this.Skill);
            // Unity's object test, so a destroyed guide counts as absent; on success the guide is
            // exited and completed, and the panel opens the next one.
            if (this.uI_Guide)
            {
                this.uI_Guide.Exit();
                this.uI_Guide.Complete();
                this.UI_SkillPanel.OpenGuide(true);
            }
        }
        return add;
    }

    private void OnDisable()
    {
        // Hiding the slot destroys all level-up effect entities and exits any open guide.
        UI_EffectManager.Instance.Manager[UIEffectType.LevelUpSuccess].DestroyAllEntity();
        if (this.uI_Guide)
        {
            this.uI_Guide.Exit();
        }
    }

    public void OpenGuide(bool open)
    {
        if (open)
        {
            if (GameData.inGame)
            {
                // The gold guide needs it to be not yet completed, affordable and an ATK skill.
                // It is only fetched here, while the crystal guide skips the price check and is
                // activated explicitly.
                if (!PlayerInfo.Instance().IsCompleteGoldGuide)
                {
                    Debug.Log(this.Skill.GetTempLevelGolds(this.Skill.TempLevel) <= PlayerInfo.Instance().Golds);
                    if (this.Skill.GetTempLevelGolds(this.Skill.TempLevel) <= PlayerInfo.Instance().Golds && this.Skill.SkillClassify == SkillType.ATK)
                    {
                        this.uI_Guide = UIManager.Instance.GetUI<UI_Guide>("UITips_GoldLevelUp");
                        return;
                    }
                }
            }
            else if (!PlayerInfo.Instance().IsCompleteCrystalGuide && this.Skill.SkillClassify == SkillType.ATK)
            {
                this.uI_Guide = UIManager.Instance.GetUI<UI_Guide>("UITips_CrystalLevelUP");
                this.uI_Guide.gameObject.SetActive(true);
                return;
            }
        }
        else if (this.uI_Guide)
        {
            this.uI_Guide.Exit();
        }
    }

    [SerializeField]
    private UI_CanUpdateBtn btn_CanLevelUp;

    [SerializeField]
    private UI_CannotUpdateBtn btn_CannotLevelUp;

    [SerializeField]
    private UI_LockButton btn_Locked;

    [SerializeField]
    private UI_MaxBtn btn_Max;

    [SerializeField]
    private Image imageCoin;

    /// <summary>
    /// Set through SetPanel; OnUpgrade calls it after completing a guide.
    /// </summary>
    private UI_SkillPanel UI_SkillPanel;

    private UI_Guide uI_Guide;

    private Action<ISkill> selected;

    /// <summary>
    /// Last skill shown; UpdateUnlock, GetAdd and OnUpgrade read it back through Skill.
    /// </summary>
    private ISkill skill;

    private Action<SkillType> UpdateCallBack;
}
