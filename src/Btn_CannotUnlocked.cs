/*
 * Shows one unlock entry with the same name, time and crystal-cost labels as Btn_CanUnlocked,
 * filled by SetUnlockNode from an UnlockNode, but its button only opens the shared UI_Unlock info
 * panel and never attempts the unlock.
 */
using UnityEngine;
using UnityEngine.UI;
internal class Btn_CannotUnlocked : MonoBehaviour
{
    [SerializeField]
    Text text_UnlockName;
    [SerializeField]
    Text text_UnlockCost;

    [SerializeField]
    Text text_UnlockTime;

    [SerializeField]
    Button btn_Unlock;
    [SerializeField]
    UI_Unlock UI_Unlock;

    void Start()
    {
        btn_Unlock.onClick.AddListener(OnClickUnlock);
    }

    internal void SetUnlockNode(UnlockNode unlockNode)
    {
        var skill = SkillManager.Instance().Manager[unlockNode.UnlockType];
        text_UnlockName.text = skill.Name;
        text_UnlockTime.text = PublicTools.TransTimeSecondIntToString((int)unlockNode.UnlockTime);
        text_UnlockCost.text =  PublicTools.TransNumPointIntToString(unlockNode.UnlockCrystals);
    }

    void OnClickUnlock()
    {
        UI_Unlock.ShowInfo();
    }
}
