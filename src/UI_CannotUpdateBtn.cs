/*
 * Skill entry with the same labels and CanUpdateShowInfo-driven SetBtnData as UI_CanUpdateBtn, but
 * its upgrade button performs no upgrade: outside a game it only opens UI_Skill's tips, as the
 * select button and press listener always do. CanUpdateShowInfo, declared alongside, is a plain
 * holder of four display strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CannotUpdateBtn : MonoBehaviour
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

    public void SetBtnData(CanUpdateShowInfo canUpdateShowInfo)
    {
        nowSkillName.text = canUpdateShowInfo.nowSkillName;
        moneyText.text = canUpdateShowInfo.moneyNum;
        nowValueText.text = canUpdateShowInfo.nowSkillValueStr;
        nextValueText.text = canUpdateShowInfo.nextSkillValueStr;
        NoneSelectValueText.text = canUpdateShowInfo.nowSkillValueStr;
    }
    void OnEnable()
    {
        // Restarts the upgrade button's animator on its "Normal" state from time zero on every
        // enable, so it begins from that state rather than wherever it was left.
        UpgradeButton.animator.Play("Normal", -1, 0);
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
        if (!GameData.inGame)
        {
            UI_Skill.ShowTips();
        }
    }

    public void OnClickBtn()
    {
        UI_Skill.ShowTips();
    }
    internal void ResetSelect()
    {
    }
}

/// <summary>
/// Every field is shown as-is by SetBtnData, so any formatting of the cost or values happens before
/// construction.
/// </summary>
public class CanUpdateShowInfo
{
    public string moneyNum;
    public string nowSkillValueStr;
    public string nextSkillValueStr;
    public string nowSkillName;

    public CanUpdateShowInfo(string moneyNum, string nowSkillValueStr, string nextSkillValueStr, string nowSkillName)
    {
        this.moneyNum = moneyNum;
        this.nowSkillValueStr = nowSkillValueStr;
        this.nextSkillValueStr = nextSkillValueStr;
        this.nowSkillName = nowSkillName;
    }
}
