/*
 * In-game HUD: it shows the day and wave label and a wave-time bar, plays sounds for wave starts,
 * and forwards the speed toggle and settings button to callbacks set by SetAddSpeedCallBack and
 * SetOpenSetting. Entry and exit go through named animations; the action passed with each is kept
 * in ExitOver and run once when OnAnimationExit fires.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class UI_Game : AUIBase
{
    [SerializeField]
    Toggle Toggle_Speed;
    [SerializeField]
    Button Setting;

    [SerializeField]
    Text waveDay;
    [SerializeField]
    Image WaveTimeFillAmount;

    [SerializeField]
    UI_DayTips DayTips;

    MonoEntityManager bloodManager;

    System.Action BackAction;

    bool is_red;

    Action<bool> addSpeed;

    Action ExitOver;

    [SerializeField]
    internal Transform WaveGoldPoint;

    internal void Init()
    {
        DayTips.DayTipsOver();
        Toggle_Speed.isOn = false;
    }

    void SpeedToggleSwitch(bool isOn, bool interactable)
    {
        Toggle_Speed.isOn = isOn;
        Toggle_Speed.interactable = interactable;
    }

    private void OnDisable()
    {
    }

    void Start()
    {
        // Registers SpeedToggleSwitch with Helicopter so it can set the toggle's state and lock
        // it; changing isOn this way also raises onValueChanged and so reaches the speed callback.
        Helicopter.Instance.SpeedToggleCb = SpeedToggleSwitch;
        Toggle_Speed.onValueChanged.AddListener(ChangeGameSpeed);
        Setting.onClick.AddListener(() => { if (BackAction != null) { BackAction(); } });
    }

    internal void PlayBGM()
    {
        GetComponent<AudioSource>().Play();
    }

    internal void SetOpenSetting(Action GoBack)
    {
        BackAction = GoBack;
    }

    internal void SetAddSpeedCallBack(Action<bool> addSpeed)
    {

        this.addSpeed = addSpeed;
    }

    internal void NextDayTips(int dayIndex)
    {
        DayTips.Play("第" + dayIndex + "天");
        SoundManager.Instance.PlaySound(SFXEnum.Shot, 1.55f, transform.position);
        SoundManager.Instance.PlaySound(SFXEnum.Shot, 1.95f, transform.position);
    }

    private void ChangeGameSpeed(bool isOn)
    {
        if (addSpeed != null)
        {
            addSpeed(isOn);
        }
    }

    public void UpdateWaveTime(float fillAmount)
    {
        WaveTimeFillAmount.fillAmount = fillAmount;
    }

    public void UpdateDayAndWaveIndex(int DayIndex, int WaveIndex)
    {
        waveDay.text = "第" + DayIndex + "天：" + "第" + WaveIndex + "波";
        SoundManager.Instance.PlaySound(SFXEnum.ZombiesAssaulted, transform.position);
        // Wave 1 of any day after the first adds CockCrow; otherwise waves 10, 20 and so on add
        // PitPat, both after ZombiesAssaulted. Day 1 wave 1 gets neither, and day 2 wave 10 gets
        // PitPat.
        if (WaveIndex == 1 && DayIndex != 1)
        {
            SoundManager.Instance.PlaySound(SFXEnum.CockCrow, transform.position);
        }
        else if (WaveIndex % 10 == 0)
        {
            SoundManager.Instance.PlaySound(SFXEnum.PitPat, 2f, transform.position);
        }
    }

    void Update()
    {

    }
    internal override int GetIndex()
    {
        return 200;
    }

    internal void EnterFromLevelUp(System.Action action)
    {
        ExitOver = action;
        PlayAnimation("UIAnim_LevelUp_InTo_InGame");
    }

    internal void EnterFromLobby(Action action)
    {
        ExitOver = action;
        PlayAnimation("UIAnim_Lobby_InTo_InGame");
    }

    internal void Exit(Action action)
    {
        ExitOver = action;
        PlayAnimation("UIAnim_InGame_Out");
    }

    internal override void OnAnimationExit()
    {
        if (ExitOver != null)
        {
            // Clearing after the call makes each entry or exit action run at most once, even if
            // the animation end is reported again.
            ExitOver();
            ExitOver = null;
        }
    }
}
