/*
 * Drives the air-drop phone prompt by switching named clips on one Animation. Show plays the entry
 * clip, and OnEnterOver wires the button and plays the standing clip. A click runs RequestSupport,
 * which picks a reward, after which Hide clears the button and plays the exit clip. The reward
 * either invokes the callback stored by SetClickCallBack or adds coins at the phone's position.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 空投手机界面
/// </summary>
public class BoxPhone : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private Animation Animation;

    [SerializeField]
    private GameObject BoxMode;

    [SerializeField]
    private Button button;

    private Action onRequestHelicopter;

    private RandomUtil RandomUtil;

    // Start is called before the first frame update
    void Start()
    {
        canvas.worldCamera = Camera.main;

        RandomUtil = new RandomUtil(0.3f, 0.1f);
    }

    internal void SetClickCallBack(Action onRequestHelicopter)
    {
        this.onRequestHelicopter = onRequestHelicopter;
    }

    // 出现
    internal void Show()
    {
        Play("AirDrop_Call_Show");
    }

    /// <summary>
    /// Counts the request, then RandomUtil chooses between the helicopter callback and coins of 20
    /// plus wave index times WavesGoldCount, e.g. wave 3 with 10 per wave gives 50.
    /// </summary>
    private void VideoCallBack()
    {
        UMengEventTools.UseRequestHelicopterTimes++;

        // 30% 侦察机概率
        if (RandomUtil.RandomResult())
        {
            onRequestHelicopter?.Invoke();
        }
        else // 70% 悬赏
        {
            PlayerInfo.Instance().AddCoin(20 + GameData.Instance().nowWaveIndex * PlayerActorData.Instance().WavesGoldCount, this.transform.position, true);
        }

        Debug.Log("************************************************");

        Hide();
    }

    private void RequestSupport()
    {
        VideoCallBack();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnterOver()
    {
        /// 播放动画等待玩家点击
        button.onClick.AddListener(RequestSupport);

        Play("AirDrop_Call_Stand");
    }

    // 手机消失
    internal void Hide()
    {
        // Removing listeners here keeps each show cycle to one handler, since OnEnterOver adds one
        // every time.
        button.onClick.RemoveAllListeners();

        Play("AirDrop_Call_Hide");
    }

    private void OnExitOver()
    {
    }

    /// <summary>
    /// A name with no matching state leaves the current clip playing.
    /// </summary>
    private void Play(string stateName)
    {
        foreach (AnimationState state in Animation)
        {
            if (state.name.Equals(stateName))
            {
                Animation.Stop();

                Animation.clip = state.clip;

                Animation.Play();
            }
        }
    }

    internal void Reset()
    {
        Animation.Stop();

        BoxMode.SetActive(false);
    }
}
