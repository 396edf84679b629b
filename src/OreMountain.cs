/*
 * A scene singleton that pays out crystals on a repeating timer and runs a separate timed
 * speed-up. StartOre starts the first cycle. When a cycle ends, AddCrystal adds PlayerActorData's
 * crystal count to the player's total, shows it on the UI and starts a new cycle, repeating until
 * StopOre drops the timers. Both timers advance only in Update while isPlay is set, using
 * GameData's delta time, and Pause and Continue forward to whichever timers exist. SetInfoDisPlay
 * must run before StartOre or AddSpeed, since both read the UI panel.
 */
using System;
using UnityEngine;
using TimeSpan = System.TimeSpan;

public class OreMountain : MonoBehaviour
{
    #region Singleton

    private static OreMountain instance;
    public static OreMountain Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    #endregion

    [SerializeField]
    private bool isPlay;

    /// <summary>
    /// Only ever assigned true in this class: at start, in StopOre, in AddSpeed and in
    /// CoolDownOver.
    /// </summary>
    private bool isCoolDown = true;
    public bool AddSpeedMultiple { get => addSpeed; }

    [SerializeField]
    private GameObject AddSpeedObj;

    Timer Timer;
    UI_PlayerInfo uI_PlayerInfo;

    internal void SetInfoDisPlay(UI_PlayerInfo uI_PlayerInfo)
    {
        this.uI_PlayerInfo = uI_PlayerInfo;
    }

    private bool addSpeed = false;

    private Action ActionSpeedCDOver;

    private Action ActionSpeedOver;

    /// <summary>
    /// 计时器
    /// </summary>
    private Timer addSpeedTimer;

    internal void Init()
    {
    }

    public void StartOre()
    {
        isPlay = true;
        TimeCount();
    }

    public void Pause()
    {
        if (Timer != null)
        {
            Timer.Pause();
        }
        if (addSpeedTimer != null)
        {
            addSpeedTimer.Pause();
        }
    }

    public void Continue()
    {
        if (Timer != null)
        {
            Timer.Continue();
        }
        if (addSpeedTimer != null)
        {
            addSpeedTimer.Continue();
        }
    }

    /// <summary>
    /// Once the timers are dropped, Update can no longer advance them, so the partial crystal cycle
    /// pays nothing and ActionSpeedOver is not called.
    /// </summary>
    public void StopOre()
    {
        Timer = null;
        addSpeedTimer = null;
        isCoolDown = true;
        addSpeed = false;
        isPlay = false;

        AddSpeedObj.SetActive(false);
    }

    private void TimeCount()
    {
        Timer = new Timer();
        Timer.ActionSpeedOver = AddCrystal;
        Timer.process = uI_PlayerInfo.MountainProcess;
        // The cycle length is the base mountain time scaled by CrystalOutputSpeedRate, e.g. a base
        // of 10 s with a rate of 0.8 gives 8 s.
        Timer.During = GameDefine.MountainDuringTime * BelroVexParameter.CrystalOutputSpeedRate;

        Timer.PlayForward();
    }

    private void AddCrystal()
    {
        var crystals = PlayerActorData.Instance().CrystalsCount;

        PlayerInfo.Instance().Crystals += crystals;

        uI_PlayerInfo.MountainJump(crystals);

        // A new Timer is built for every cycle, so a changed rate applies from the next cycle.
        TimeCount();
    }

    private void Update()
    {
        if (!isPlay)
            return;

        if (Timer != null)
        {
            Timer.Update(GameData.Instance().DeltaTime);
        }

        if(addSpeedTimer != null)
        {
            addSpeedTimer.Update(GameData.Instance().DeltaTime);
        }
    }

    public bool IsCoolDown { get => isCoolDown; }

    //冷却过程显示
    private void AddSpeedCDMountainProcess(float progress)
    {
        // A progress of zero or less is not forwarded to the UI.
        if (progress > 0)
        {
            uI_PlayerInfo.AddSpeedCDMountainProcess(progress);
        }
    }

    private void CoolDownOver()
    {
        if (ActionSpeedCDOver != null)
        {
            Debug.Log("-------------------------------------3");
            ActionSpeedCDOver();
        }
        Debug.Log("-------------------------------------4");
        isCoolDown = true;
    }

    /// <summary>
    /// A new call replaces any running speed-up timer and its callback without calling the old
    /// callback; the remaining time is shown on the add-speed bar.
    /// </summary>
    internal void AddSpeed(float time, Action action)
    {
        addSpeedTimer = new Timer();
        addSpeedTimer.ActionSpeedOver = AddSpeedOver;
        addSpeedTimer.During = time;
        addSpeedTimer.remainMax = uI_PlayerInfo.AddSpeedMountainProcess;
        ActionSpeedOver = action;
        addSpeed = true;

        isCoolDown = true;

        AddSpeedObj.SetActive(true);

        addSpeedTimer.PlayReverse();
    }

    /// <summary>
    /// 技能加成中添加时间
    /// </summary>
    /// <param name="during"></param>
    internal void AddDuring(float during)
    {
        if (addSpeedTimer != null)
        {
            // Extends the boost timer; it does nothing if no boost has been started since StopOre.
            addSpeedTimer.During += during;
        }
    }

    public bool IsAddSpeed
    {
        get
        {
            if (addSpeedTimer != null)
            {
                // A paused boost reports false even with time left.
                return addSpeedTimer.IsPlay && !addSpeedTimer.IsPause;
            }
            else
            {
                return false;
            }
        }
    }

    private void AddSpeedOver()
    {
        if (ActionSpeedOver != null)
        {
            ActionSpeedOver();
        }
        // Clearing addSpeed ends AddSpeedMultiple; the timer object itself is kept.
        addSpeed = false;
        AddSpeedObj.SetActive(false);
    }

    internal int GetMountainRemainAddSpeedTimes()
    {
        var times = 0;
        if (addSpeedTimer != null)
        {
            Debug.LogError(addSpeedTimer.During + "----------" + addSpeedTimer.Time + "-----------" + GameDefine.MountainsingleDutingTime);
            // Rounds the remaining boost time up to whole single-boost units, e.g. 25 s left with
            // a 10 s unit gives ceil(2.5) = 3; with no timer the result is 0.
            times = Mathf.CeilToInt(addSpeedTimer.Time / GameDefine.MountainsingleDutingTime);
        }
        Debug.LogError(times);
        return times;
    }
}
