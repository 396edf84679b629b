/*
 * A scene-wide helicopter strike. StartClear announces it through callbacks and plays the fly
 * animation, and OnStartClear opens the firing window. Each Update then gathers living enemies and
 * fires at the first one, until OnClearOver closes the window and runs the queued callbacks. Reset
 * stops everything and hides the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Helicopter : MonoBehaviour
{
    [SerializeField]
    private Animation FlyAnim;
    [SerializeField]
    private GameObject HelicopterMode;
    private Firearm Firearm;
    private int firearmId = 7;
    private static Helicopter instance;
    private List<BeastAvatar> beastAvatars = new List<BeastAvatar>();
    private Action CleanUpAction;
    [SerializeField]
    private GameObject FirePoint;
    private bool start = false;

    internal Action showHelicopterWarnCb;
    internal Action<bool,bool> SpeedToggleCb;
    public static Helicopter Instance
    {
        get => instance;
    }
    /// <summary>
    /// The first instance to wake becomes Instance, and later ones leave it unchanged.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    private void SetUp()
    {
        FirearmTable firearmTable = (FirearmTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Firearm, firearmId);
        Firearm = (Firearm)FirearmManager.Instance().ObjectEntityManager.Creat();
        this.Firearm.SetFirearmId(this.firearmId);
        this.Firearm.SetBaseAttribute(firearmTable.BulletId, firearmTable.Rpm, firearmTable.BulletId, firearmTable.BulletRange);
        this.Firearm.AddSpeed(true);
    }
    [ContextMenu("StartClear")]
    internal void StartClear(Action action)
    {
        if (SpeedToggleCb != null) SpeedToggleCb(false, false);
        if (showHelicopterWarnCb != null) showHelicopterWarnCb();
        
        // Callbacks add up across calls, and all of them run once in OnClearOver.
        CleanUpAction += action;
        FlyAnim.Play();
       
    }

    private void Start()
    {
        SetUp();
    }
    internal void OnStartClear()
    {
        start = true;
    }
    internal void OnClearOver()
    {
        start = false;
        beastAvatars.Clear();
        if (SpeedToggleCb != null) SpeedToggleCb(false, true);
        if (CleanUpAction != null)
        {
            CleanUpAction();
            CleanUpAction = null;
        }
    }
    internal void Reset()
    {
        if (SpeedToggleCb != null) SpeedToggleCb(false, true);

        FlyAnim.Stop();
        start = false;
        beastAvatars.Clear();
        HelicopterMode.SetActive(false);
    }
    void Update()
    {
        if (!start)
        {
            return;
        }
        // Each frame adds every living, in-use enemy not yet listed, so enemies arriving during
        // the strike are queued too.
        foreach (KeyValuePair<int, MonoEntityManager> items in AvatarManager.Instance().GetManager())
        {
            foreach (AMonoEntity aMonoEntity in items.Value.GetInUseList())
            {
                if (aMonoEntity is BeastAvatar && !((BeastAvatar)aMonoEntity).Dead && !beastAvatars.Contains((BeastAvatar)aMonoEntity))
                {
                    beastAvatars.Add((BeastAvatar)aMonoEntity);
                }
            }
        }
        if (beastAvatars.Count > 0)
        {
            // The damage is credited to the player's container.
            HelicopterDamage info = new HelicopterDamage(GameData.Instance().Player.GetContainer());
            this.Firearm.Launcher(FirePoint, new List<Transform>()
            {
                beastAvatars[0].transform
            }, info);
            // The front target is fired at every frame and is removed only when a check after a
            // launch finds it dead.
            if (beastAvatars[0].Dead )
            {
                beastAvatars.RemoveAt(0);
            }
        }
    }
}
