/*
 * Skill entry whose upgrade button really upgrades. SetBtnData copies the name, cost and current
 * and next values from a CanUpdateShowInfo into the labels, and the entry replays its show
 * animation each time it is enabled. Selecting or pressing opens UI_Skill's tips; the upgrade
 * button asks UI_Skill to upgrade and plays a level-up effect at this entry's position with the
 * title returned.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

internal class UI_CanUpdateBtn : MonoBehaviour
{
    [SerializeField]
    UI_Skill UI_Skill;
    [SerializeField]
    Button SelectButton;
    [SerializeField]
    Button UpgradeButton;
    [SerializeField]
    OnButtonPressed onButtonPressed;

    [SerializeField]
    Text moneyText;

    [SerializeField]
    Text nowValueText;

    [SerializeField]
    Text nextValueText;

    [SerializeField]
    Text NoneSelectValueText;

    [SerializeField]
    Text nowSkillName;
    private void OnEnable()
    {
        this.PlayEffect();
    }

    internal void PlayEffect()
    {
        Animation anim = this.GetComponent<Animation>();
        anim.Play("UIAnim_Skill_CanLevelUpShow");
    }

    public void SetBtnData(CanUpdateShowInfo canUpdateShowInfo)
    {
        nowSkillName.text = canUpdateShowInfo.nowSkillName;
        moneyText.text = canUpdateShowInfo.moneyNum;
        nowValueText.text = canUpdateShowInfo.nowSkillValueStr;
        nextValueText.text = canUpdateShowInfo.nextSkillValueStr;
        NoneSelectValueText.text = canUpdateShowInfo.nowSkillValueStr;
    }

    void Start()
    {
        UpgradeButton.onClick.AddListener(OnUpgrade);
        SelectButton.onClick.AddListener(OnClickBtn);
        onButtonPressed.AddListener(OnPress);
    }

    void OnPress()
    {
        UI_Skill.ShowTips();
    }

    void OnUpgrade()
    {
        // Outside a game the tips are opened as well, but the upgrade and effect happen in both
        // cases.
        if (!GameData.inGame)
        {
            UI_Skill.ShowTips();
        }
        string title = UI_Skill.OnUpgrade();
        UI_LevelSuccess LevelSuccess = (UI_LevelSuccess)UI_EffectManager.Instance.GetUIEffect(UIEffectType.LevelUpSuccess, transform.position, false);
        LevelSuccess.Play(title);
    }

    public void OnClickBtn()
    {
        UI_Skill.ShowTips();
    }
    internal void ResetSelect()
    {
    }
}
