/*
 * Plays the air-drop plane animation with the plane and box made visible, and forwards the box's
 * landing through BoxFallGound to the callback stored by SetFallGroundCallBack; Reset hides both
 * and stops the animation.
 */
using System;

using UnityEngine;

public class BoxPlane : MonoBehaviour
{
    /// <summary>
    /// 降落地面回调
    /// </summary>
    private Action FallCall;

    [SerializeField]
    private Animation Animation;

    [SerializeField]
    private GameObject PlaneMode;

    [SerializeField]
    private GameObject BoxMode;

    internal void SetFallGroundCallBack(Action FallCall)
    {
        this.FallCall = FallCall;
    }

    // 降落地面回调
    private void BoxFallGound()
    {
        FallCall?.Invoke();
    }

    internal void Show()
    {
        BoxMode.SetActive(true);

        PlaneMode.SetActive(true);

        Animation.Play("AirDrop");
    }

    internal void Reset()
    {
        BoxMode.SetActive(false);

        PlaneMode.SetActive(false);

        Animation.Stop();
    }
}
