/*
 * Defeat result screen whose four buttons stay inert until OnAnimationOver is called. OnEnable
 * strips every listener and shows the crystal total; OnAnimationOver wires each button to a
 * handler that runs the matching Action from SetAction, doing nothing when that action is null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class UI_ResultDefeated : AUIBase
{
    private void OnEnable()
    {
        // Clearing on every enable keeps listeners from piling up, since OnAnimationOver adds them
        // again on each show.
        this.btn_ReStart.onClick.RemoveAllListeners();
        this.btn_LevelUp.onClick.RemoveAllListeners();
        this.btn_ReturnMenu.onClick.RemoveAllListeners();
        this.btn_Reborn.onClick.RemoveAllListeners();
        this.Crystal.text = PublicTools.TransNumPointIntToString(PlayerInfo.Instance().Crystals);
    }

    internal void OnAnimationOver()
    {
        this.btn_ReStart.onClick.AddListener(this.ReStart);
        this.btn_LevelUp.onClick.AddListener(this.LevelUp);
        this.btn_ReturnMenu.onClick.AddListener(this.ReturnMenu);
        this.btn_Reborn.onClick.AddListener(this.Reborn);
    }

    private void Reborn()
    {
        if (this.reborn != null)
        {
            this.reborn();
        }
    }

    internal override int GetIndex()
    {
        // Returns 10000, the same value as UI_ResultVictory.
        return 10000;
    }

    /// <summary>
    /// Any argument may be null; its button then does nothing when clicked.
    /// </summary>
    internal void SetAction(Action returnMenu, Action reStart, Action levelUp, Action reborn)
    {
        this.returnMenu = returnMenu;
        this.reStart = reStart;
        this.levelUp = levelUp;
        this.reborn = reborn;
    }

    private void ReStart()
    {
        if (this.reStart != null)
        {
            // The outcome is logged only when a restart action exists.
            UMengEventTools.GameOverType(UMengEventTools.GameOverEnumType.GameFailedToReGame);
            this.reStart();
        }
    }

    internal void OpenRate()
    {
        AndroidSDK.Instance.Rate(null, true);
    }

    private void LevelUp()
    {
        // The rate prompt opens even when no level-up action is set.
        this.OpenRate();
        if (this.levelUp != null)
        {
            UMengEventTools.GameOverType(UMengEventTools.GameOverEnumType.GameFailedToLevelUp);
            this.levelUp();
        }
    }

    private void ReturnMenu()
    {
        if (this.returnMenu != null)
        {
            this.returnMenu();
        }
    }

    internal override void OnAnimationExit()
    {
    }

    [SerializeField]
    private Button btn_ReStart;

    [SerializeField]
    private Button btn_LevelUp;

    [SerializeField]
    private Button btn_ReturnMenu;

    [SerializeField]
    private Button btn_Reborn;

    [SerializeField]
    private Text Crystal;

    private Action returnMenu;

    private Action reStart;

    private Action levelUp;

    private Action reborn;
}
