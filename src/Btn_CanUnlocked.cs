/*
 * Shows one unlock entry whose button, unlike Btn_CannotUnlocked's, also tries the unlock.
 * SetUnlockNode fills the name, time and crystal-cost labels from an UnlockNode, and a click opens
 * the shared UI_Unlock info panel and then asks it to unlock; a successful unlock marks the
 * crystal-unlock guide as complete on PlayerInfo.
 */
using UnityEngine;
using UnityEngine.UI;
internal class Btn_CanUnlocked : MonoBehaviour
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
        // ShowInfo runs before OnUpgrade, so the panel is shown whether or not the unlock
        // succeeds.
        var unlocked = UI_Unlock.OnUpgrade();
        if (unlocked)
        {
            PlayerInfo.Instance().IsCompleteCrystalUnlockGuide = true;
        }
        else
        {
        }
    }
}
