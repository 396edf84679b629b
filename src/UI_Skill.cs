using System;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000443 RID: 1091
public class UI_Skill : MonoBehaviour
{
    // Token: 0x17000396 RID: 918
    // (get) Token: 0x06001A54 RID: 6740 RVA: 0x00012FFC File Offset: 0x000111FC
    internal ISkill Skill
    {
        get
        {
            return this.skill;
        }
    }

    // Token: 0x06001A55 RID: 6741 RVA: 0x00013004 File Offset: 0x00011204
    public void SetPanel(UI_SkillPanel uI_SkillPanel)
    {
        this.UI_SkillPanel = uI_SkillPanel;
    }

    // Token: 0x06001A56 RID: 6742 RVA: 0x00101B90 File Offset: 0x000FFD90
    internal void UpdateData(ISkill Skill)
    {
        // A null skill is ignored, and the previously shown skill is kept.
        if (Skill == null)
        {
            return;
        }
        // Exactly one of the four buttons ends up active. Locked if the skill is not in
        // NowSkillList, Max if the level sum reaches MaxLevel, otherwise CanLevelUp or
        // CannotLevelUp by price.
        if (!SkillManager.Instance().NowSkillList.Contains(Skill.GetType()))
        {
            this.skill = Skill;
            this.btn_CanLevelUp.gameObject.SetActive(false);
            this.btn_CannotLevelUp.gameObject.SetActive(false);
            this.btn_Locked.gameObject.SetActive(true);
            this.btn_Max.gameObject.SetActive(false);
            return;
        }
        // For example, Level 3 + TempLevel 2 with MaxLevel 5 shows Max.
        if (Skill.TempLevel + Skill.Level >= Skill.MaxLevel)
        {
            this.skill = Skill;
            this.btn_CanLevelUp.gameObject.SetActive(false);
            this.btn_CannotLevelUp.gameObject.SetActive(false);
            this.btn_Locked.gameObject.SetActive(false);
            this.btn_Max.gameObject.SetActive(true);
            string value = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel));
            string name = Skill.Name;
            MaxShowInfo data = new MaxShowInfo(value, name);
            this.btn_Max.SetBtnData(data);
            return;
        }
        int num = PlayerInfo.Instance().Crystals;
        int num2 = PlayerInfo.Instance().Golds;
        bool flag = false;
        int num3 = 0;
        // In game the price is gold keyed by TempLevel; outside the game it is crystals keyed by
        // Level. A balance equal to the price counts as affordable.
        if (GameData.inGame)
        {
            num3 = Skill.GetTempLevelGolds(Skill.TempLevel);
            if (num2 < Skill.GetTempLevelGolds(Skill.TempLevel))
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
        }
        else
        {
            num3 = Skill.GetLevelCrystals(Skill.Level);
            if (num < Skill.GetLevelCrystals(Skill.Level))
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
        }
        if (!flag)
        {
            this.skill = Skill;
            this.btn_CanLevelUp.gameObject.SetActive(false);
            this.btn_CannotLevelUp.gameObject.SetActive(true);
            this.btn_Locked.gameObject.SetActive(false);
            this.btn_Max.gameObject.SetActive(false);
            // The guide is requested even when unaffordable. OpenGuide re-checks gold itself in
            // game.
            this.OpenGuide(true);
            string value = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel));
            string value2 = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel + 1));
            string name2 = Skill.Name;
            string value3 = PublicTools.TransNumPointIntToString(num3);
            CanUpdateShowInfo data2 = new CanUpdateShowInfo(value3, value, value2, name2);
            this.btn_CannotLevelUp.SetBtnData(data2);
            return;
        }
        // Visibility is reset and the guide reopened only when the skill changed or the button was
        // hidden. The price and values below are refreshed on every call.
        if (this.skill != Skill || !this.btn_CanLevelUp.gameObject.activeInHierarchy)
        {
            this.skill = Skill;
            this.btn_CanLevelUp.gameObject.SetActive(true);
            this.btn_CannotLevelUp.gameObject.SetActive(false);
            this.btn_Locked.gameObject.SetActive(false);
            this.btn_Max.gameObject.SetActive(false);
            this.OpenGuide(true);
        }
        string value4 = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel));
        string value5 = PublicTools.TransNumPointIntToString(Skill.GetValue(Skill.Level + Skill.TempLevel + 1));
        string name3 = Skill.Name;
        string value6 = PublicTools.TransNumPointIntToString(num3);
        CanUpdateShowInfo data3 = new CanUpdateShowInfo(value6, value4, value5, name3);
        this.btn_CanLevelUp.SetBtnData(data3);
    }

    // Token: 0x06001A57 RID: 6743 RVA: 0x0001300D File Offset: 0x0001120D
    internal void SetGoUnLockCallBack(Action action)
    {
        this.btn_Locked.SetUnlockSelectAction(action);
    }

    // Token: 0x06001A58 RID: 6744 RVA: 0x0001301B File Offset: 0x0001121B
    internal void SetUpdateCallBack(Action<SkillType> action)
    {
        this.UpdateCallBack = action;
    }

    // Token: 0x06001A59 RID: 6745 RVA: 0x00013024 File Offset: 0x00011224
    internal void SetInfoCallBack(Action<ISkill> selected)
    {
        this.selected = selected;
    }

    // Token: 0x06001A5A RID: 6746 RVA: 0x0001302D File Offset: 0x0001122D
    internal void ShowTips()
    {
        if (this.selected != null)
        {
            this.selected(this.Skill);
        }
    }

    // Token: 0x06001A5B RID: 6747 RVA: 0x00013048 File Offset: 0x00011248
    internal void UpdateUnlock()
    {
        this.UpdateData(this.Skill);
    }

    // Token: 0x06001A5C RID: 6748 RVA: 0x00101F58 File Offset: 0x00100158
    private string GetAdd()
    {
        object obj = null;
        object value;
        object value2;
        // In game the preview steps from Level+TempLevel; outside the game it steps from Level
        // alone.
        if (GameData.inGame)
        {
            value = this.Skill.GetValue(this.Skill.Level + this.Skill.TempLevel);
            value2 = this.Skill.GetValue(this.Skill.Level + this.Skill.TempLevel + 1);
        }
        else
        {
            value = this.Skill.GetValue(this.Skill.Level);
            value2 = this.Skill.GetValue(this.Skill.Level + 1);
        }
        // The type is tested on the current value only; both values must share it for the casts.
        // Floats print with two decimals (e.g. 1.5 → "+1.50").
        if (!(value is int))
        {
            obj = (float)value2 - (float)value;
            return "+" + ((float)obj).ToString("0.00");
        }
        obj = (int)value2 - (int)value;
        return "+" + PublicTools.TransNumPointIntToString(obj);
    }

    // Token: 0x06001A5D RID: 6749 RVA: 0x00102044 File Offset: 0x00100244
    internal string OnUpgrade()
    {
        // Computed before upgrading so the shown increase uses the pre-upgrade levels.
        string add = this.GetAdd();
        EventTemp e = new EventTemp(this.Skill.GetType());
        if (SkillManager.Instance().UpgradeSkill(e))
        {
            this.UpdateData(this.Skill);
            // The guide is completed only after a successful upgrade, and then the panel reopens
            // its own guide.
            if (this.uI_Guide)
            {
                this.uI_Guide.Exit();
                this.uI_Guide.Complete();
                this.UI_SkillPanel.OpenGuide(true);
            }
        }
        return add;
    }

    // Token: 0x06001A5E RID: 6750 RVA: 0x001020B4 File Offset: 0x001002B4
    private void OnDisable()
    {
        // Clears the level-up effects and hides the guide when this button goes away.
        UI_EffectManager.Instance.Manager[UIEffectType.LevelUpSuccess].DestroyAllEntity();
        if (this.uI_Guide)
        {
            this.uI_Guide.Exit();
        }
    }

    // Token: 0x06001A5F RID: 6751 RVA: 0x001020E0 File Offset: 0x001002E0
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
            // Closing only exits a guide already fetched; with none, nothing happens.
            this.uI_Guide.Exit();
        }
    }

    // Token: 0x0400180C RID: 6156
    [SerializeField]
    private UI_CanUpdateBtn btn_CanLevelUp;

    // Token: 0x0400180D RID: 6157
    [SerializeField]
    private UI_CannotUpdateBtn btn_CannotLevelUp;

    // Token: 0x0400180E RID: 6158
    [SerializeField]
    private UI_LockButton btn_Locked;

    // Token: 0x0400180F RID: 6159
    [SerializeField]
    private UI_MaxBtn btn_Max;

    // Token: 0x04001810 RID: 6160
    [SerializeField]
    private Image imageCoin;

    // Token: 0x04001811 RID: 6161
    private UI_SkillPanel UI_SkillPanel;

    // Token: 0x04001812 RID: 6162
    private UI_Guide uI_Guide;

    // Token: 0x04001813 RID: 6163
    private Action<ISkill> selected;

    // Token: 0x04001814 RID: 6164
    private ISkill skill;

    // Token: 0x04001815 RID: 6165
    private Action<SkillType> UpdateCallBack;
}
