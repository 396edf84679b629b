using System;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x0200042C RID: 1068
internal class UI_PlayerInfo : AUIBase, IPlayerInfoDisplay
{
    // Token: 0x17000372 RID: 882
    // (get) Token: 0x060018CA RID: 6346 RVA: 0x0001283C File Offset: 0x00010A3C
    internal MonoEntityManager BloodManager
    {
        get
        {
            // Built on first access rather than in Awake. Its TrashCan is moved under this panel's
            // transform so it sits in the same hierarchy as the panel.
            if (this.bloodManager == null)
            {
                this.bloodManager = new MonoEntityManager(this.BloodInfo);
                this.bloodManager.TrashCan.parent = base.transform;
            }
            return this.bloodManager;
        }
    }

    // Token: 0x060018CB RID: 6347 RVA: 0x001007E0 File Offset: 0x000FE9E0
    private void AddSpeedMountain()
    {
        // Each granted speed-up bumps the counter. The button then returns to Normal with
        // ShowVideoMountain as its action, so the next press asks for another ad instead of adding
        // speed directly.
        UMengEventTools.UseAddMountainTimes += 1;
        this.buttonOreMountainAddSpeed.UpdateState(BtnSwitchType.Normal, new Action(this.ShowVideoMountain));
        OreMountain.Instance.AddSpeed(GameDefine.MountainsingleDutingTime, null);
    }

    // Token: 0x060018CC RID: 6348 RVA: 0x00100834 File Offset: 0x000FEA34
    private void ShowVideoMountain()
    {
        int mountainRemainAddSpeedTimes = OreMountain.Instance.GetMountainRemainAddSpeedTimes();
        // The ad is offered only while 2 or fewer speed-ups remain. With 3 or more, the press does
        // nothing.
        if (mountainRemainAddSpeedTimes > 2)
        {
            return;
        }
        UI_ADRequest ui = UIManager.Instance.GetUI<UI_ADRequest>("UI_ADRequest");
        ui.InitInfo(UI_ADRequest.ShowEnum.AddMountain);
        ui.SetEvent(new Action(this.VideoMountainCallBack));
    }

    // Token: 0x060018CD RID: 6349 RVA: 0x00012891 File Offset: 0x00010A91
    private void VideoMountainCallBack()
    {
        // After the ad, a new speed-up starts if none is running. A running one is extended by 60
        // instead, so watching an ad is never wasted.
        if (!OreMountain.Instance.IsAddSpeed)
        {
            this.AddSpeedMountain();
            return;
        }
        OreMountain.Instance.AddDuring(60f);
    }

    // Token: 0x060018CE RID: 6350 RVA: 0x000128BA File Offset: 0x00010ABA
    public void AddSpeedMountainProcess(float durig, float remain)
    {
        this.buttonOreMountainAddSpeed.UpdatePercentage(durig, remain);
    }

    // Token: 0x060018CF RID: 6351 RVA: 0x000128C8 File Offset: 0x00010AC8
    internal void AddSpeedCDMountainProcess(float process)
    {
        this.buttonOreMountainAddSpeed.UpdateCDProcess(process);
    }

    // Token: 0x060018D0 RID: 6352 RVA: 0x001008A0 File Offset: 0x000FEAA0
    public void TweenScaleATrs(Transform trs)
    {
        // TweenScale must be on trs, or component is null and this throws. Resetting first makes
        // each gain restart the pulse from the start rather than continue a running one.
        TweenScale component = trs.GetComponent<TweenScale>();
        component.ResetToBeginning();
        component.PlayForward();
    }

    // Token: 0x060018D1 RID: 6353 RVA: 0x000128D6 File Offset: 0x00010AD6
    public void AddCrystalData(int value)
    {
        // AddCrystal passes this to BoomScript.OnBoom, so the total changes when BoomScript
        // invokes it, not when AddCrystal is called.
        PlayerInfo.Instance().Crystals += value;
        this.TweenScaleATrs(this.imageCrystal.transform);
    }

    // Token: 0x060018D2 RID: 6354 RVA: 0x000128F9 File Offset: 0x00010AF9
    public void AddGoldData(int value)
    {
        PlayerInfo.Instance().Golds += value;
        this.TweenScaleATrs(this.imageGold.transform);
    }

    // Token: 0x060018D3 RID: 6355 RVA: 0x000128C2 File Offset: 0x00010AC2
    private void UpdateCoinsAndCrystal()
    {
        // Subscribed to both crystalUpdate and cointUpdate, so a change to either total redraws
        // both labels.
        this.CoinCountText.text = PublicTools.TransNumPointIntToString(PlayerInfo.Instance().Golds);
        this.CrystalCountText.text = PublicTools.TransNumPointIntToString(PlayerInfo.Instance().Crystals);
    }

    // Token: 0x060018D4 RID: 6356 RVA: 0x001008C0 File Offset: 0x000FEAC0
    internal void AddGoldCoin(int coinCount, Vector3 vector3, bool world)
    {
        // Only the first gold ever plays GoldAnim here. OnEnable replays it on later shows once
        // HasGetGold is set. Unlike crystals, gold flies to TweenMoneyTarget, and the world flag
        // comes from the caller.
        if (!PlayerInfo.Instance().HasGetGold)
        {
            this.GoldAnim.Play();
            PlayerInfo.Instance().HasGetGold = true;
        }
        this.BoomScript.OnBoom(vector3, coinCount, CurrencyType.Gold, new Action<int>(this.AddGoldData), this.TweenMoneyTarget, world);
    }

    // Token: 0x060018D5 RID: 6357 RVA: 0x00100914 File Offset: 0x000FEB14
    internal void PlayerDrainLife(Vector3 vector3)
    {
        // One blood unit flies to the HP image, with the position always treated as world space.
        this.BoomScript.OnBoom(vector3, 1, CurrencyType.Blood, new Action<int>(this.AddBlood), this.imageHp.transform, true);
    }

    // Token: 0x060018D6 RID: 6358 RVA: 0x000128F9 File Offset: 0x00010AF9
    private void AddBlood(int count)
    {
        this.TweenScaleATrs(this.imageHp.transform);
    }

    // Token: 0x060018D7 RID: 6359 RVA: 0x00100950 File Offset: 0x000FEB50
    internal void MountainProcess(float timeProcess)
    {
        // The label follows the mountain's on-screen position on every call, shifted by -0.015 on
        // x in UI world space. timeProcess is used directly as a 0..1 fill.
        this.MineTran.transform.position = UIManager.Instance.ObjectWorldPosToUIWorldPos(OreMountain.Instance.transform.position, CameraMove.Instance.MainCamera) + new Vector3(-0.015f, 0f, 0f);
        this.mineProcess.fillAmount = timeProcess;
    }

    // Token: 0x060018D8 RID: 6360 RVA: 0x001009B8 File Offset: 0x000FEBB8
    public void MountainJump(int num)
    {
        // HasGetCrystal is shared with AddCrystal, so whichever runs first plays CrystalAnim.
        if (!PlayerInfo.Instance().HasGetCrystal)
        {
            this.CrystalAnim.Play();
            PlayerInfo.Instance().HasGetCrystal = true;
        }
        // Passing true finds the Text even when its object is inactive.
        this.OreMountainJump.GetComponentInChildren<Text>(true).text = num + string.Empty;
        PublicTools.RestoreAnimation(this.OreMountainJump.GetComponent<Animation>(), "UIAnim_MineProgressTextUp");
        this.OreMountainJump.GetComponent<Animation>().Play("UIAnim_MineProgressTextUp");
    }

    // Token: 0x060018D9 RID: 6361 RVA: 0x00100A3C File Offset: 0x000FEC3C
    public void UpdatePlayerInfoObj(int point, float fillamount)
    {
        this.PlayerHp.GetComponent<Text>().text = string.Empty + PublicTools.TransNumPointIntToString(point);
        this.imageHp.GetComponent<Image>().fillAmount = fillamount;
    }

    // Token: 0x060018DA RID: 6362 RVA: 0x00100A88 File Offset: 0x000FEC88
    internal void Clear()
    {
        // Hides every jump label and recovers all flying effects. BloodManager builds its manager
        // if needed, so Clear works before any damage was shown.
        for (int i = 0; i < this.OreMountainJump.transform.childCount; i++)
        {
            this.OreMountainJump.transform.GetChild(i).gameObject.SetActive(false);
        }
        this.BoomScript.RecoverAll();
        this.BloodManager.DestroyAllEntity();
    }

    // Token: 0x060018DB RID: 6363 RVA: 0x000051B1 File Offset: 0x000033B1
    public void AddBuff(string name, Buff buff)
    {
    }

    // Token: 0x060018DC RID: 6364 RVA: 0x000051B1 File Offset: 0x000033B1
    public void ReMoveBuff(string name)
    {
    }

    // Token: 0x060018DD RID: 6365 RVA: 0x00100ADC File Offset: 0x000FECDC
    internal void AddCrystal(int crystalCount, Vector3 vector3)
    {
        if (!PlayerInfo.Instance().HasGetCrystal)
        {
            this.CrystalAnim.Play();
            PlayerInfo.Instance().HasGetCrystal = true;
        }
        this.BoomScript.OnBoom(vector3, crystalCount, CurrencyType.Crystal, new Action<int>(this.AddCrystalData), this.imageCrystal.transform, true);
    }

    // Token: 0x060018DE RID: 6366 RVA: 0x00100B40 File Offset: 0x000FED40
    public void ShowDamage(IInfo info, AAvatar avatar)
    {
        // Healing raises avatar.HP only inside the arrival callback, so health climbs when the
        // effect reaches the bar, not when the heal is reported.
        if (info is HealInfo)
        {
            HealInfo healInfo = (HealInfo)info;
            this.BoomScript.OnBoom(healInfo.From.transform.position, 1, CurrencyType.Blood, delegate (int a)
            {
                this.TweenScaleATrs(this.imageHp.transform);
                avatar.HP += healInfo.healPoint;
            }, this.imageHp.transform, true);
        }
        if (info is DamageDetails)
        {
            DamageDetails damageDetails = (DamageDetails)info;
            // Damage is floored, so a hit below 1 (e.g. 0.7 → 0) shows no blood drop.
            int num = Mathf.FloorToInt((float)damageDetails.Damage);
            if (num == 0)
            {
                return;
            }
            // Created at the origin under this panel. DropOfBlood receives the avatar's world
            // position to place it.
            BloodInfo bloodInfo = (BloodInfo)this.BloodManager.Creat(base.transform, Vector3.zero, Vector3.zero);
            bloodInfo.DropOfBlood(damageDetails, avatar.transform.position);
        }
    }

    // Token: 0x060018DF RID: 6367 RVA: 0x00012912 File Offset: 0x00010B12
    public void ShowInfo(AAvatar avatar)
    {
        // The text is rounded (49.6 → 50), but the fill uses the exact ratio. A MaxHp of 0 yields
        // an infinite or NaN fill.
        this.UpdatePlayerInfoObj(Mathf.RoundToInt(avatar.HP), avatar.HP / avatar.MaxHp);
    }

    // Token: 0x060018E0 RID: 6368 RVA: 0x00009CBC File Offset: 0x00007EBC
    internal override int GetIndex()
    {
        // Lowest index of these screens: setup 400, result screens 10000, resurrection 100000.
        return 0;
    }

    // Token: 0x060018E1 RID: 6369 RVA: 0x000051B1 File Offset: 0x000033B1
    internal override void OnAnimationExit()
    {
    }

    // Token: 0x060018EA RID: 6378 RVA: 0x000128E3 File Offset: 0x00010AE3
    internal void ShowHelicopterWarn()
    {
        this.HelicopterWarn.Play();
    }

    // Token: 0x060018EB RID: 6379 RVA: 0x00100D58 File Offset: 0x000FEF58
    private void Awake()
    {
        // These hooks are made once in Awake, not OnEnable, so showing the panel again does not
        // add duplicate handlers.
        OreMountain.Instance.SetInfoDisPlay(this);
        PlayerInfo.Instance().coinAdd += this.AddGoldCoin;
        PlayerInfo.Instance().crystalAdd += this.AddCrystal;
        Helicopter.Instance.showHelicopterWarnCb = new Action(this.ShowHelicopterWarn);
        PlayerInfo.Instance().crystalUpdate += this.UpdateCoinsAndCrystal;
        PlayerInfo.Instance().cointUpdate += this.UpdateCoinsAndCrystal;
    }

    // Token: 0x00009A76 File Offset: 0x00007C76
    private void HelicopterOver()
    {
    }

    // Token: 0x060018ED RID: 6381 RVA: 0x00100DA8 File Offset: 0x000FEFA8
    private void OnClickAnger()
    {
        // Anger works only while the player is alive. It adds the buff and runs the timer forward
        // for AngerDuringTime; OnClickAngerOver then starts the cooldown.
        if (!GameData.Instance().Player.GetContainer().Dead)
        {
            UMengEventTools.UseAngerTimes += 1;
            Buff buff = new Buff(BuffType.anger, GameDefine.AngerDuringTime);
            GameData.Instance().Player.GetContainer().AddBuff("Anger", buff);
            this.buttonPlayerAngery.UpdateState(BtnSwitchType.Activation, null);
            // A new Timer replaces any previous one. Update is the only thing that advances it.
            this.angerTimer = new Timer();
            this.angerTimer.During = GameDefine.AngerDuringTime;
            this.angerTimer.ActionSpeedOver = new Action(this.OnClickAngerOver);
            this.angerTimer.process = new Action<float>(this.PlayerAngerProcess);
            this.angerTimer.PlayForward();
        }
    }

    // Token: 0x060018EE RID: 6382 RVA: 0x00012929 File Offset: 0x00010B29
    internal void AngeryTimePlay(bool isplay)
    {
        // angerTimer is null until anger is unlocked or used, because OnEnable clears it.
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

    // Token: 0x060018EF RID: 6383 RVA: 0x00100E08 File Offset: 0x000FF008
    private void OnClickAngerCD()
    {
        // The cooldown runs in reverse for AngerCoolDownTime. PlayerAngerCDProcess inverts the
        // progress for display.
        this.angerTimer = new Timer();
        this.angerTimer.During = GameDefine.AngerCoolDownTime;
        this.angerTimer.ActionSpeedOver = new Action(this.OnClickAngerCDOver);
        this.angerTimer.process = new Action<float>(this.PlayerAngerCDProcess);
        this.angerTimer.PlayReverse();
    }

    // Token: 0x060018F0 RID: 6384 RVA: 0x00100E64 File Offset: 0x000FF064
    internal void UnlockCrystalAddSpeed()
    {
        // The flag makes this one-shot, so repeated unlock calls don't replay the button
        // animation.
        if (!PlayerInfo.Instance().IsUnLockCrystalAddSpeed)
        {
            PlayerInfo.Instance().IsUnLockCrystalAddSpeed = true;
            this.buttonOreMountainAddSpeed.gameObject.SetActive(true);
            this.buttonOreMountainAddSpeed.GetComponent<Animation>().Play();
            this.buttonOreMountainAddSpeed.UpdateState(BtnSwitchType.Normal, new Action(this.ShowVideoMountain));
        }
    }

    // Token: 0x060018F1 RID: 6385 RVA: 0x00100ECC File Offset: 0x000FF0CC
    internal void UnlockAnger()
    {
        if (!PlayerInfo.Instance().IsUnLockAnger)
        {
            PlayerInfo.Instance().IsUnLockAnger = true;
            this.buttonPlayerAngery.gameObject.SetActive(true);
            // A fresh unlock makes the button usable at once, skipping the cooldown that OnEnable
            // applies.
            this.OnClickAngerCDOver();
        }
    }

    // Token: 0x060018F2 RID: 6386 RVA: 0x00100F0C File Offset: 0x000FF10C
    private void ShowVideo()
    {
        UI_ADRequest ui = UIManager.Instance.GetUI<UI_ADRequest>("UI_ADRequest");
        ui.InitInfo(UI_ADRequest.ShowEnum.PlayerAngery);
        ui.SetEvent(new Action(this.VideoCallBack));
    }

    // Token: 0x060018F3 RID: 6387 RVA: 0x00012950 File Offset: 0x00010B50
    private void VideoCallBack()
    {
        // The ad only cuts the cooldown short. While anger itself runs forward, the reward does
        // nothing.
        if (!this.angerTimer.Forward)
        {
            this.angerTimer.Done();
        }
    }

    // Token: 0x060018F4 RID: 6388 RVA: 0x0001296A File Offset: 0x00010B6A
    private void Update()
    {
        if (this.angerTimer != null)
        {
            // Advanced with GameData's DeltaTime rather than Unity's, so the anger timer follows
            // the game's own clock.
            this.angerTimer.Update(GameData.Instance().DeltaTime);
        }
    }

    // Token: 0x060018F5 RID: 6389 RVA: 0x00012989 File Offset: 0x00010B89
    private void OnClickAngerOver()
    {
        // During cooldown the button is Unpressible, and its action offers an ad to skip the wait.
        this.buttonPlayerAngery.UpdateState(BtnSwitchType.Unpressible, new Action(this.ShowVideo));
        this.OnClickAngerCD();
    }

    // Token: 0x060018F6 RID: 6390 RVA: 0x000129A9 File Offset: 0x00010BA9
    private void OnClickAngerCDOver()
    {
        Debug.Log("按钮回调");
        this.buttonPlayerAngery.UpdateState(BtnSwitchType.Normal, new Action(this.OnClickAnger));
    }

    // Token: 0x060018F7 RID: 6391 RVA: 0x000129D0 File Offset: 0x00010BD0
    public void PlayerAngerProcess(float process)
    {
        this.buttonPlayerAngery.UpdateProcess(process);
    }

    // Token: 0x060018F8 RID: 6392 RVA: 0x000129DE File Offset: 0x00010BDE
    internal void PlayerAngerCDProcess(float process)
    {
        // Inverted for the cooldown bar, e.g. process 0.25 shows 0.75.
        this.buttonPlayerAngery.UpdateCDProcess(1f - process);
    }

    // Token: 0x060018F9 RID: 6393 RVA: 0x00100EFC File Offset: 0x000FF0FC
    private void OnEnable()
    {
        // Any timer from a previous showing is dropped. Unlocked anger always restarts with a full
        // cooldown through OnClickAngerOver, so reopening the panel never leaves anger instantly
        // ready.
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
            this.buttonOreMountainAddSpeed.UpdateState(BtnSwitchType.Normal, new Action(this.ShowVideoMountain));
        }
    }

    // Token: 0x060018FA RID: 6394 RVA: 0x000129F9 File Offset: 0x00010BF9
    private void OnDisable()
    {
        // Stops and hides the helicopter warning so it is not still showing when the panel is
        // re-enabled.
        this.HelicopterWarn.Stop();
        this.HelicopterWarnUi.SetActive(false);
    }

    // Token: 0x04001704 RID: 5892
    [SerializeField]
    private BoomScript BoomScript;

    // Token: 0x04001705 RID: 5893
    [SerializeField]
    private Image imageGold;

    // Token: 0x04001706 RID: 5894
    [SerializeField]
    private Image imageCrystal;

    // Token: 0x04001707 RID: 5895
    [SerializeField]
    private Image imageHp;

    // Token: 0x04001708 RID: 5896
    [SerializeField]
    private Image mineProcess;

    // Token: 0x04001709 RID: 5897
    [SerializeField]
    private Text PlayerHp;

    // Token: 0x0400170A RID: 5898
    [SerializeField]
    private Transform MineTran;

    // Token: 0x0400170B RID: 5899
    [SerializeField]
    private BloodInfo BloodInfo;

    // Token: 0x0400170C RID: 5900
    [SerializeField]
    private GameObject OreMountainJump;

    // Token: 0x0400170D RID: 5901
    [SerializeField]
    private Text CoinCountText;

    // Token: 0x0400170E RID: 5902
    [SerializeField]
    private Text CrystalCountText;

    // Token: 0x0400170F RID: 5903
    [SerializeField]
    private Animation GoldAnim;

    // Token: 0x04001710 RID: 5904
    [SerializeField]
    private Animation CrystalAnim;

    // Token: 0x04001711 RID: 5905
    [SerializeField]
    private SwitchStateButton buttonOreMountainAddSpeed;

    // Token: 0x04001712 RID: 5906
    [SerializeField]
    private SwitchStateButton buttonPlayerAngery;

    // Token: 0x04001713 RID: 5907
    private MonoEntityManager bloodManager;

    // Token: 0x04001714 RID: 5908
    [SerializeField]
    private Animation HelicopterWarn;

    // Token: 0x04001715 RID: 5909
    [SerializeField]
    private GameObject HelicopterWarnUi;

    // Token: 0x04001716 RID: 5910
    private Timer angerTimer;

    // Token: 0x04001717 RID: 5911
    [SerializeField]
    private Transform TweenMoneyTarget;
}
