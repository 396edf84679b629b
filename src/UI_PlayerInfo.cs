/*
 * Drives the in-game HUD: gold and crystal counters, the HP bar, the ore-mountain progress marker
 * and its speed-up button, and the anger button with its active and cooldown phases. Awake
 * registers this panel with OreMountain, PlayerInfo and Helicopter, so gains and warnings arrive
 * as callbacks. AddGoldCoin and AddCrystal hand each gain to BoomScript, whose callback adds the
 * amount to PlayerInfo and pulses the icon; PlayerInfo's update events then redraw both counters.
 * One angerTimer, ticked in Update with GameData's DeltaTime, carries either the anger phase or
 * its cooldown, and each phase's end handler sets up the next.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

internal class UI_PlayerInfo : AUIBase, IPlayerInfoDisplay
{
    /// <summary>
    /// Created on first use from the BloodInfo field; its TrashCan is parented under this panel's
    /// transform so recycled drops stay in the UI hierarchy.
    /// </summary>
    internal MonoEntityManager BloodManager
    {
        get
        {
            if (this.bloodManager == null)
            {
                this.bloodManager = new MonoEntityManager(this.BloodInfo);
                this.bloodManager.TrashCan.parent = base.transform;
            }
            return this.bloodManager;
        }
    }

    /// <summary>
    /// Reached from VideoMountainCallBack when no speed-up is running: it counts the use, re-arms
    /// the button so the next tap goes to ShowVideoMountain again, and starts a speed-up of
    /// GameDefine.MountainsingleDutingTime.
    /// </summary>
    private void AddSpeedMountain()
    {
        UMengEventTools.UseAddMountainTimes += 1;
        this.buttonOreMountainAddSpeed.UpdateState(BtnSwitchType.Normal, this.ShowVideoMountain);
        OreMountain.Instance.AddSpeed(GameDefine.MountainsingleDutingTime, null);
    }

    private void ShowVideoMountain()
    {
        int mountainRemainAddSpeedTimes = OreMountain.Instance.GetMountainRemainAddSpeedTimes();
        // A remaining count above 2 returns without opening the ad dialog; counts of 0, 1 or 2
        // open it.
        if (mountainRemainAddSpeedTimes > 2)
        {
            return;
        }
        UI_ADRequest ui = UIManager.Instance.GetUI<UI_ADRequest>("UI_ADRequest");
        ui.InitInfo(UI_ADRequest.ShowEnum.AddMountain);
        ui.SetEvent(this.VideoMountainCallBack);
    }

    private void VideoMountainCallBack()
    {
        // With no speed-up running the ad starts one; with one running it extends the current one
        // through AddDuring(60f).
        if (!OreMountain.Instance.IsAddSpeed)
        {
            this.AddSpeedMountain();
            return;
        }
        OreMountain.Instance.AddDuring(60f);
    }

    public void AddSpeedMountainProcess(float durig, float remain)
    {
        this.buttonOreMountainAddSpeed.UpdatePercentage(durig, remain);
    }

    internal void AddSpeedCDMountainProcess(float process)
    {
        this.buttonOreMountainAddSpeed.UpdateCDProcess(process);
    }

    public void TweenScaleATrs(Transform trs)
    {
        // TweenScale must be on trs, or tweenScale is null and this throws. Resetting first makes
        // each gain restart the pulse from the start rather than continue a running one.
        TweenScale tweenScale = trs.GetComponent<TweenScale>();
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
    }

    public void AddCrystalData(int value)
    {
        // Passed to BoomScript.OnBoom as its callback by AddCrystal, so the stored total changes
        // when BoomScript invokes it, not when AddCrystal runs.
        PlayerInfo.Instance().Crystals += value;
        this.TweenScaleATrs(this.imageCrystal.transform);
    }

    public void AddGoldData(int value)
    {
        // Same pattern as AddCrystalData: BoomScript calls this for gold passed in by AddGoldCoin.
        PlayerInfo.Instance().Golds += value;
        this.TweenScaleATrs(this.imageGold.transform);
    }

    private void UpdateCoinsAndCrystal()
    {
        // Reads both totals afresh; it is subscribed to both PlayerInfo update events in Awake, so
        // a change to either redraws both labels.
        this.CoinCountText.text = PublicTools.TransNumPointIntToString(PlayerInfo.Instance().Golds);
        this.CrystalCountText.text = PublicTools.TransNumPointIntToString(PlayerInfo.Instance().Crystals);
    }

    internal void AddGoldCoin(int coinCount, Vector3 position, bool world)
    {
        // The first gold gained plays GoldAnim and sets HasGetGold so later gains skip it;
        // OnEnable replays it whenever the flag is already set.
        if (!PlayerInfo.Instance().HasGetGold)
        {
            this.GoldAnim.Play();
            PlayerInfo.Instance().HasGetGold = true;
        }
        // Gold flies to TweenMoneyTarget with the caller's world flag, while crystals and blood
        // always pass true and aim at their own icons.
        this.BoomScript.OnBoom(position, coinCount, CurrencyType.Gold, this.AddGoldData, this.TweenMoneyTarget, world);
    }

    internal void PlayerDrainLife(Vector3 position)
    {
        // A drain sends one blood unit to the HP icon; AddBlood only pulses the icon and leaves HP
        // unchanged.
        this.BoomScript.OnBoom(position, 1, CurrencyType.Blood, this.AddBlood, this.imageHp.transform, true);
    }

    private void AddBlood(int count)
    {
        this.TweenScaleATrs(this.imageHp.transform);
    }

    internal void MountainProcess(float timeProcess)
    {
        // Re-projects the mountain's world position through the main camera on every call so the
        // marker follows it, nudged 0.015 to the left.
        this.MineTran.transform.position = UIManager.Instance.ObjectWorldPosToUIWorldPos(OreMountain.Instance.transform.position, CameraMove.Instance.MainCamera) + new Vector3(-0.015f, 0f, 0f);
        this.mineProcess.fillAmount = timeProcess;
    }

    public void MountainJump(int crystals)
    {
        if (!PlayerInfo.Instance().HasGetCrystal)
        {
            this.CrystalAnim.Play();
            PlayerInfo.Instance().HasGetCrystal = true;
        }
        this.OreMountainJump.GetComponentInChildren<Text>(true).text = crystals + string.Empty;
        // Rewinding the clip first lets a new jump restart the rising text even if the previous
        // one is still playing.
        PublicTools.RestoreAnimation(this.OreMountainJump.GetComponent<Animation>(), "UIAnim_MineProgressTextUp");
        this.OreMountainJump.GetComponent<Animation>().Play("UIAnim_MineProgressTextUp");
    }

    public void UpdatePlayerInfoObj(int point, float fillamount)
    {
        this.PlayerHp.GetComponent<Text>().text = string.Empty + PublicTools.TransNumPointIntToString(point);
        // fillamount is expected in 0..1; ShowInfo supplies HP / MaxHp, e.g. 30 of 120 HP gives
        // 0.25.
        this.imageHp.GetComponent<Image>().fillAmount = fillamount;
    }

    internal void Clear()
    {
        // Hides every child of the jump-text holder, reclaims all BoomScript flyers and destroys
        // all blood drops; reading BloodManager here creates the pool if it was never used.
        for (int i = 0; i < this.OreMountainJump.transform.childCount; i++)
        {
            this.OreMountainJump.transform.GetChild(i).gameObject.SetActive(false);
        }
        this.BoomScript.RecoverAll();
        this.BloodManager.DestroyAllEntity();
    }

    public void AddBuff(string name, Buff buff)
    {
    }

    public void ReMoveBuff(string name)
    {
    }

    internal void AddCrystal(int crystalCount, Vector3 position)
    {
        if (!PlayerInfo.Instance().HasGetCrystal)
        {
            this.CrystalAnim.Play();
            PlayerInfo.Instance().HasGetCrystal = true;
        }
        this.BoomScript.OnBoom(position, crystalCount, CurrencyType.Crystal, this.AddCrystalData, this.imageCrystal.transform, true);
    }

    public void ShowDamage(IInfo info, AAvatar avatar)
    {
        if (info is HealInfo)
        {
            HealInfo healInfo = (HealInfo)info;
            // The heal is deferred: HP rises and the icon pulses only when BoomScript invokes this
            // callback for the unit launched from the healer's position.
            this.BoomScript.OnBoom(healInfo.From.transform.position, 1, CurrencyType.Blood, delegate (int a)
            {
                this.TweenScaleATrs(this.imageHp.transform);
                avatar.HP += healInfo.healPoint;
            }, this.imageHp.transform, true);
        }
        if (info is DamageDetails)
        {
            DamageDetails damageDetails = (DamageDetails)info;
            // Damage is floored, so anything below 1, e.g. 0.7 becoming 0, spawns no blood drop.
            int damage = Mathf.FloorToInt(damageDetails.Damage);
            if (damage == 0)
            {
                return;
            }
            // Creat gets zero vectors; DropOfBlood then places the drop from the damage details
            // and the avatar's position.
            BloodInfo bloodInfo = (BloodInfo)this.BloodManager.Creat(base.transform, Vector3.zero, Vector3.zero);
            bloodInfo.DropOfBlood(damageDetails, avatar.transform.position);
        }
    }

    public void ShowInfo(AAvatar avatar)
    {
        // The label is rounded, e.g. 29.6 shows as 30, while the bar uses the unrounded ratio.
        this.UpdatePlayerInfoObj(Mathf.RoundToInt(avatar.HP), avatar.HP / avatar.MaxHp);
    }

    internal override int GetIndex()
    {
        return 0;
    }

    internal override void OnAnimationExit()
    {
    }

    internal void ShowHelicopterWarn()
    {
        this.HelicopterWarn.Play();
    }

    private void Awake()
    {
        // Subscriptions are made once per instance here, while OnEnable redraws state each time
        // the panel is shown.
        OreMountain.Instance.SetInfoDisPlay(this);
        PlayerInfo.Instance().coinAdd += this.AddGoldCoin;
        PlayerInfo.Instance().crystalAdd += this.AddCrystal;
        Helicopter.Instance.showHelicopterWarnCb = this.ShowHelicopterWarn;
        PlayerInfo.Instance().crystalUpdate += this.UpdateCoinsAndCrystal;
        PlayerInfo.Instance().cointUpdate += this.UpdateCoinsAndCrystal;
    }

    private void HelicopterOver()
    {
    }

    private void OnClickAnger()
    {
        // Taps are ignored while the player's container is dead.
        if (!GameData.Instance().Player.GetContainer().Dead)
        {
            UMengEventTools.UseAngerTimes += 1;
            // The buff and angerTimer start with the same AngerDuringTime; when the forward timer
            // ends, OnClickAngerOver starts the cooldown.
            Buff buff = new Buff(BuffType.anger, GameDefine.AngerDuringTime);
            GameData.Instance().Player.GetContainer().AddBuff("Anger", buff);
            this.buttonPlayerAngery.UpdateState(BtnSwitchType.Activation, null);
            this.angerTimer = new Timer();
            this.angerTimer.During = GameDefine.AngerDuringTime;
            this.angerTimer.ActionSpeedOver = this.OnClickAngerOver;
            this.angerTimer.process = this.PlayerAngerProcess;
            this.angerTimer.PlayForward();
        }
    }

    internal void AngeryTimePlay(bool isplay)
    {
        // Pauses or resumes whichever phase angerTimer holds; before the first anger or cooldown
        // timer exists nothing happens.
        if (this.angerTimer != null)
        {
            if (isplay)
            {
                this.angerTimer.Continue();
                return;
            }
            this.angerTimer.Pause();
        }
    }

    private void OnClickAngerCD()
    {
        // The cooldown runs in reverse, which lets VideoCallBack tell it apart from the forward
        // anger phase.
        this.angerTimer = new Timer();
        this.angerTimer.During = GameDefine.AngerCoolDownTime;
        this.angerTimer.ActionSpeedOver = this.OnClickAngerCDOver;
        this.angerTimer.process = this.PlayerAngerCDProcess;
        this.angerTimer.PlayReverse();
    }

    internal void UnlockCrystalAddSpeed()
    {
        // Guarded by the saved flag so the unlock animation and button setup run once; OnEnable
        // restores the button on later shows.
        if (!PlayerInfo.Instance().IsUnLockCrystalAddSpeed)
        {
            PlayerInfo.Instance().IsUnLockCrystalAddSpeed = true;
            this.buttonOreMountainAddSpeed.gameObject.SetActive(true);
            this.buttonOreMountainAddSpeed.GetComponent<Animation>().Play();
            this.buttonOreMountainAddSpeed.UpdateState(BtnSwitchType.Normal, this.ShowVideoMountain);
        }
    }

    internal void UnlockAnger()
    {
        if (!PlayerInfo.Instance().IsUnLockAnger)
        {
            PlayerInfo.Instance().IsUnLockAnger = true;
            this.buttonPlayerAngery.gameObject.SetActive(true);
            // A fresh unlock makes the button usable at once, with no cooldown.
            this.OnClickAngerCDOver();
        }
    }

    private void ShowVideo()
    {
        UI_ADRequest ui = UIManager.Instance.GetUI<UI_ADRequest>("UI_ADRequest");
        ui.InitInfo(UI_ADRequest.ShowEnum.PlayerAngery);
        ui.SetEvent(this.VideoCallBack);
    }

    private void VideoCallBack()
    {
        // The ad only cuts the cooldown short: Done is called when the timer runs in reverse, and
        // nothing happens during the anger phase.
        if (!this.angerTimer.Forward)
        {
            this.angerTimer.Done();
        }
    }

    private void Update()
    {
        // angerTimer is null until the first anger or cooldown starts, and OnEnable sets it back
        // to null.
        if (this.angerTimer != null)
        {
            this.angerTimer.Update(GameData.Instance().DeltaTime);
        }
    }

    private void OnClickAngerOver()
    {
        // Sets the button to Unpressible with ShowVideo as its action, then starts the reverse
        // cooldown timer.
        this.buttonPlayerAngery.UpdateState(BtnSwitchType.Unpressible, this.ShowVideo);
        this.OnClickAngerCD();
    }

    private void OnClickAngerCDOver()
    {
        Debug.Log("按钮回调");
        this.buttonPlayerAngery.UpdateState(BtnSwitchType.Normal, this.OnClickAnger);
    }

    public void PlayerAngerProcess(float process)
    {
        this.buttonPlayerAngery.UpdateProcess(process);
    }

    internal void PlayerAngerCDProcess(float process)
    {
        // Cooldown progress is inverted, e.g. 0.25 is shown as 0.75.
        this.buttonPlayerAngery.UpdateCDProcess(1f - process);
    }

    private void OnEnable()
    {
        // Dropping the timer means a re-shown panel never resumes an old phase; an unlocked anger
        // button instead starts a full cooldown through OnClickAngerOver.
        this.angerTimer = null;
        this.UpdateCoinsAndCrystal();
        if (PlayerInfo.Instance().HasGetCrystal)
        {
            this.CrystalAnim.Play();
        }
        if (PlayerInfo.Instance().HasGetGold)
        {
            this.GoldAnim.Play();
        }
        if (PlayerInfo.Instance().IsUnLockAnger)
        {
            this.buttonPlayerAngery.gameObject.SetActive(true);
            this.OnClickAngerOver();
        }
        if (PlayerInfo.Instance().IsUnLockCrystalAddSpeed)
        {
            this.buttonOreMountainAddSpeed.gameObject.SetActive(true);
            this.buttonOreMountainAddSpeed.GetComponent<Animation>().Play();
            this.buttonOreMountainAddSpeed.UpdateState(BtnSwitchType.Normal, this.ShowVideoMountain);
        }
    }

    private void OnDisable()
    {
        // Stops the warning animation and hides its overlay so neither is still showing when the
        // panel reopens.
        this.HelicopterWarn.Stop();
        this.HelicopterWarnUi.SetActive(false);
    }

    [SerializeField]
    private BoomScript BoomScript;

    [SerializeField]
    private Image imageGold;

    [SerializeField]
    private Image imageCrystal;

    [SerializeField]
    private Image imageHp;

    [SerializeField]
    private Image mineProcess;

    [SerializeField]
    private Text PlayerHp;

    [SerializeField]
    private Transform MineTran;

    /// <summary>
    /// Passed to the MonoEntityManager constructor when BloodManager is first read.
    /// </summary>
    [SerializeField]
    private BloodInfo BloodInfo;

    [SerializeField]
    private GameObject OreMountainJump;

    [SerializeField]
    private Text CoinCountText;

    [SerializeField]
    private Text CrystalCountText;

    [SerializeField]
    private Animation GoldAnim;

    [SerializeField]
    private Animation CrystalAnim;

    [SerializeField]
    private SwitchStateButton buttonOreMountainAddSpeed;

    [SerializeField]
    private SwitchStateButton buttonPlayerAngery;

    private MonoEntityManager bloodManager;

    [SerializeField]
    private Animation HelicopterWarn;

    [SerializeField]
    private GameObject HelicopterWarnUi;

    /// <summary>
    /// Holds both anger phases: starting a phase replaces it, so at most one timer is ticked.
    /// </summary>
    private Timer angerTimer;

    /// <summary>
    /// Destination for gold flyers, separate from imageGold, which is the icon that pulses.
    /// </summary>
    [SerializeField]
    private Transform TweenMoneyTarget;
}
