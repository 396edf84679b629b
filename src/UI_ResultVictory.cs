/*
 * Victory screen with one button that is wired only in OnAnimationOver and cleared again on each
 * OnEnable, so its listener never stacks. ReturnMenu opens the rate prompt, then logs the victory
 * and runs the SetAction action when one is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class UI_ResultVictory : AUIBase
{
    private void OnEnable()
    {
        this.btn_ReturnMenu.onClick.RemoveAllListeners();
    }

    internal void OnAnimationOver()
    {
        this.btn_ReturnMenu.onClick.AddListener(this.ReturnMenu);
    }

    internal override int GetIndex()
    {
        return 10000;
    }

    internal void SetAction(Action returnMenu)
    {
        this.returnMenu = returnMenu;
    }

    internal void OpenRate()
    {
        AndroidSDK.Instance.Rate(null, true);
    }

    internal void ReturnMenu()
    {
        this.OpenRate();
        if (this.returnMenu != null)
        {
            UMengEventTools.GameOverType(UMengEventTools.GameOverEnumType.GameVictory);
            this.returnMenu();
        }
    }

    internal override void OnAnimationExit()
    {
    }

    [SerializeField]
    private Button btn_ReturnMenu;

    private Action returnMenu;
}
