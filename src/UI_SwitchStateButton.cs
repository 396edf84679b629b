using UnityEngine;

/// <summary>
/// The HUD's timed buttons (anger, ore-mountain speed-up). Image_Bar is the cooldown bar, full when
/// ready; image_ActivationBar drains while the effect runs; CoolProcessText shows the share of a
/// running speed-up left.
/// </summary>
internal class UI_SwitchStateButton : SwitchStateButton
{
    /// <summary>
    /// Progress of the running effect, 0 at its start and 1 at its end.
    /// </summary>
    internal override void UpdateProcess(float process)
    {
        if (image_ActivationBar)
        {
            image_ActivationBar.fillAmount = 1 - process;
        }
    }

    /// <summary>
    /// Progress of the cooldown, 0 at its start and 1 when ready again.
    /// </summary>
    internal override void UpdateCDProcess(float process)
    {
        Image_Bar.fillAmount = process;
    }

    /// <summary>
    /// A running effect of During seconds with Remain seconds left, e.g. 30 of 60 shows "50%".
    /// </summary>
    internal override void UpdatePercentage(float During, float Remain)
    {
        float left = During > 0 ? Mathf.Clamp01(Remain / During) : 0;
        if (image_ActivationBar)
        {
            image_ActivationBar.fillAmount = left;
        }
        CoolProcessText.text = Mathf.CeilToInt(left * 100) + "%";
    }
}
