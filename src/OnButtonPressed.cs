using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press-and-hold on this object: the listeners run once the pointer has stayed down for holdTime
/// seconds, once per press.
/// </summary>
internal class OnButtonPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private float holdTime = 0.5f;

    private Action pressed;
    private bool isDown;
    private float downTime;

    internal void AddListener(Action action)
    {
        pressed += action;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        downTime = 0;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }

    private void OnDisable()
    {
        isDown = false;
    }

    private void Update()
    {
        if (!isDown)
        {
            return;
        }
        downTime += Time.unscaledDeltaTime;
        if (downTime >= holdTime)
        {
            isDown = false;
            if (pressed != null)
            {
                pressed();
            }
        }
    }
}
