using System;

/// <summary>
/// Ad hooks on screen opens, closes and clicks, installed into UIManager (AD_Logic).
/// </summary>
public interface IUIActionForDC
{
    void OpenUI(string uiName);

    void CloseUI(string uiName);

    void ClickEvent(string name, Action<bool> callBack);

    void Update_AD();
}
