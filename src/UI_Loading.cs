/*
 * Shows an AsyncOperation's progress on a fill image and a percent text each frame, then runs a
 * done callback when the operation completes. SetProgress must be called to set both; until then
 * Update draws nothing. OnComplete unhooks itself and clears the callback, so the callback fires
 * only once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

class UI_Loading : AUIBase
{
    [SerializeField]
    Image slider;
    [SerializeField]
    Text process;

    Action LoadingDoneEvent;

    AsyncOperation asyncOperation;
    internal void SetProgress(AsyncOperation async, Action LoadingDoneEvent)
    {
        this.LoadingDoneEvent = LoadingDoneEvent;
        this.asyncOperation = async;
        this.asyncOperation.completed += OnComplete;
    }

    private void Awake()
    {
    }

    void Update()
    {
        if(asyncOperation!=null)
        {
            slider.fillAmount = asyncOperation.progress;
            // A progress of 0.45 reads as "45%...".
            process.text = (asyncOperation.progress) * 100 + "%...";
        }
    }

    private void OnComplete(AsyncOperation operation)
    {
        // Unsubscribes before running the callback, so a single load completes only once.
        if (operation.isDone)
        {
            asyncOperation.completed -= OnComplete;
            if (LoadingDoneEvent != null)
            {
                Debug.Log("Loading完毕");
                LoadingDoneEvent();
                LoadingDoneEvent = null;
            }
        }
    }

    private void ShowTips()
    {

    }

    internal override int GetIndex()
    {
        return 18000;
    }

    internal override void OnAnimationExit()
    {
    }
}
