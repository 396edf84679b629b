/*
 * Locked-entry button that forwards clicks to the action set by SetUnlockSelectAction; clicks
 * before any action is set do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_LockButton : MonoBehaviour
{
    [SerializeField]
    Button selectButton;

    Action selectAction;

    void Start()
    {
        selectButton.onClick.AddListener(OnSelect);
    }

    public void SetUnlockSelectAction(Action action)
    {
        selectAction = action;
    }

    void OnSelect()
    {
        if (selectAction != null)
        {
            selectAction();
        }
    }
}
