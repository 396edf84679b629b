/*
 * Skill entry with no upgrade control: SetBtnData puts the name and current value from a
 * MaxShowInfo into the labels, with no cost or next value, and both the select button and the
 * press listener open UI_Skill's tips. MaxShowInfo is a plain pair of display strings.
 */
using UnityEngine;
using UnityEngine.UI;

public struct MaxShowInfo
{
    public string nowSkillValueStr;
    public string nowSkillName;

    public MaxShowInfo(string nowSkillValueStr, string nowSkillName)
    {
        this.nowSkillValueStr = nowSkillValueStr;
        this.nowSkillName = nowSkillName;
    }
}

public class UI_MaxBtn : MonoBehaviour
{
    [SerializeField]
    Button SelectButton;
    [SerializeField]
    OnButtonPressed onButtonPressed;
    [SerializeField]
    Text nowSkillValue;
    [SerializeField]
    Text nowSkillName;
    [SerializeField]
    UI_Skill UI_Skill;

    void Start()
    {
        SelectButton.onClick.AddListener(OnClickBtn);
        onButtonPressed.AddListener(OnPress);
    }

    void OnPress()
    {
        UI_Skill.ShowTips();
    }

    void OnUpgrad()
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

    public void SetBtnData(MaxShowInfo maxShowInfo)
    {
        nowSkillName.text = maxShowInfo.nowSkillName;
        nowSkillValue.text = maxShowInfo.nowSkillValueStr;
    }
}
