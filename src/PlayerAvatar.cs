/*
 * Drives the house the player defends. Beasts entering PlayerTrigger's sphere become targets, and
 * bullets and mines are fired through the main weapon dictionary keyed by projectile type.
 * Reaction handles only box and bomb hits and heals. AvatarUpdate handles tap-to-show of the
 * attack range, then runs the base update. While the house is alive, it also regenerates health
 * and keeps the trigger radius equal to BulletAttackRadius. Death shows smoke, plays sounds and
 * clears targets; Reborn and OnBodyBorn bring the house back.
 */
using System.Collections.Generic;

using UnityEngine;

class PlayerAvatar : AAvatar
{
    [SerializeField]
    private GameObject[] DeadSmoke;

    [SerializeField]
    private Animation AttackRange;

    [SerializeField]
    private bool ShowAttackRange;

    [SerializeField]
    private float ShowRangeTime = 3;

    [SerializeField]
    private PlayerTrigger Trigger;

    [SerializeField]
    private GameObject HouseLight;

    [SerializeField]
    private Animation Pizza_RageBuff;

    [SerializeField]
    private GameObject RageMode;

    /// <summary>
    /// Starts as Day in Init, so day/night clips play only on a real change.
    /// </summary>
    private DayType nowDay;

    /// <summary>
    /// Seconds since the house was last tapped; the range hides once this reaches ShowRangeTime.
    /// </summary>
    private float lastRayPlayerTime;

    /// <summary>
    /// Seconds left before regeneration may resume; set to 5 on each hit.
    /// </summary>
    private float BeAttackedTime;

    /// <summary>
    /// Measures from the collider's closest point to the house's own position, not to the given
    /// point; a point inside the box comes back unchanged, giving its distance from
    /// transform.position.
    /// </summary>
    public override float CloseRange(Vector3 point)
    {
        BoxCollider box = GetComponent<BoxCollider>();
        Vector3 pos = box.ClosestPoint(point);
        return Vector3.Distance(pos, transform.position);
    }

    /// <summary>
    /// Skips index 0 and takes up to Count entries after it: with Count 2 and three targets it
    /// returns indices 1 and 2, and with one target it returns nothing.
    /// </summary>
    internal List<Transform> GetAnotherTarget(int Count)
    {
        List<Transform> targets = new List<Transform>();
        List<AAvatar> targetList = GetTargetList();

        for (int i = 1; i < Count + 1; i++)
        {
            if (i < targetList.Count)
            {
                AAvatar avatar = targetList[i];

                if (avatar)
                {
                    targets.Add(avatar.transform);
                }
            }
        }

        return targets;
    }

    /// <summary>
    /// Does nothing without a target, without a Bullet weapon or while it cools down; otherwise it
    /// fires at the target plus any extra targets and plays the shot sound.
    /// </summary>
    public virtual void ShotBullet(AAvatar target)
    {
        if (!target)
        {
            return;
        }

        GameObject[] firePoint = GetFirePoint();

        if (!GetMainWeapon().ContainsKey(typeof(Bullet)))
        {
            return;
        }

        Firearm firearm = GetMainWeapon()[typeof(Bullet)];

        if (firearm.IsCoolingDown)
        {
            return;
        }

        //攻击目标 加邻近多重目标
        List<Transform> attackTransform = new List<Transform>
        {
            target.transform
        };

        int multipleShotChance = PlayerActorData.Instance().MultipleShotChance;

        if (multipleShotChance > 0)
        {
            // The chance is a percent: 30 makes Random.value <= 0.3 true about 30% of the time,
            // adding up to two more targets.
            bool isMultipleShot = (Random.value <= 0.01f * multipleShotChance);

            if (isMultipleShot)
            {
                attackTransform.AddRange(GetAnotherTarget(2));
            }
        }

        //创建伤害信息
        BulletDamageInfo damageInfo = new BulletDamageInfo(this);

        firearm.Launcher(firePoint, attackTransform, damageInfo);

        SoundManager.Instance.PlaySound(SFXEnum.Shot, this.transform.position);
    }

    public void ThrowMine(PointMine point)
    {
        if (!GetMainWeapon().ContainsKey(typeof(Mine)))
        {
            return;
        }

        Firearm firearm = GetMainWeapon()[typeof(Mine)];

        if (!point)
        {
            return;
        }

        // 处于冷却时间
        if (firearm.IsCoolingDown)
        {
            return;
        }

        // Claimed only after the cooldown check, so a blocked throw leaves the point free.
        point.InUse();

        //创建伤害信息
        MineDamageInfo damageInfo = new MineDamageInfo(this);

        Debug.DrawLine(this.transform.position, point.transform.position, Color.yellow);

        firearm.Launcher(point.transform, damageInfo);
    }

    public void TurnTheLightOnHouse(DayType dayType)
    {
        // The light is switched on whatever the day type; only the range clips depend on a change.
        HouseLight.gameObject.SetActive(true);

        if (nowDay != dayType)
        {
            nowDay = dayType;

            switch (nowDay)
            {
                case DayType.Day:
                    {

                        Debug.Log("It's Day");

                        foreach (AnimationState state in AttackRange)
                        {
                            if (state.clip.name == "Pizza_NightToDay")
                            {
                                AttackRange.clip = state.clip;
                                AttackRange.Play();
                            }
                        }
                    }

                    break;
                case DayType.Night:
                    {
                        Debug.Log("It's Night");

                        foreach (AnimationState state in AttackRange)
                        {
                            if (state.clip.name == "Pizza_DayToNight")
                            {
                                AttackRange.clip = state.clip;
                                AttackRange.Play();
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }




    public override void AvatarUpdate(float DeltaTime)
    {
        if (!GameData.inGame)
        {
            return;
        }

        // A tap on the house's own collider restarts the range timer and plays the show clip; a
        // tap on anything else hides the range only if it is showing.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = CameraMove.Instance.MainCamera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out RaycastHit hit))
            {
                Debug.DrawLine(ray.origin, hit.point, Color.red);

                if (hit.collider.transform == this.transform)
                {
                    Debug.Log("玩家");

                    lastRayPlayerTime = 0;

                    foreach (AnimationState state in AttackRange)
                    {
                        if (state.clip.name == "Anim_ShotRangeShow")
                        {
                            AttackRange.Stop();

                            AttackRange.clip = state.clip;

                            AttackRange.Play();
                        }
                    }

                    ShowAttackRange = true;
                }
                else
                {
                    if (ShowAttackRange)
                    {
                        Debug.Log("没达到玩家");

                        foreach (AnimationState state in AttackRange)
                        {
                            if (state.clip.name == "Anim_ShowRangeHide")
                            {
                                AttackRange.Stop();

                                AttackRange.clip = state.clip;

                                AttackRange.Play();
                            }
                        }

                        ShowAttackRange = false;
                    }
                }
            }
        }

        // Uses Unity's frame delta rather than the DeltaTime argument, so the 3 s auto-hide
        // follows real frame time.
        lastRayPlayerTime += Time.deltaTime;

        if (ShowAttackRange && lastRayPlayerTime >= ShowRangeTime)
        {
            foreach (AnimationState state in AttackRange)
            {
                if (state.clip.name == "Anim_ShowRangeHide")
                {
                    AttackRange.clip = state.clip;

                    AttackRange.Play();
                }
            }

            ShowAttackRange = false;
        }

        // Runs before the Dead check, so the base update still ticks when the house is dead.
        base.AvatarUpdate(DeltaTime);

        if (Dead)
        {
            return;
        }

        RestoreHp(DeltaTime);

        UpdateAttackRange();
    }

    private void UpdateAttackRange()
    {
        float radius = PlayerActorData.Instance().BulletAttackRadius;

        // Keeps the targeting sphere equal to the current bullet radius, so a changed radius
        // applies on this update.
        Trigger.Radius = radius;

        // 距离提示更新
        Transform rangeMark = AttackRange.transform.Find("RangeMark");

        for (int i = 0; i < rangeMark.childCount; i++)
        {
            Transform mark = rangeMark.GetChild(i).Find("MarkRange");

            // Each MarkRange child sits radius units along its parent's local x axis, so the marks
            // sit at the edge of the range.
            mark.localPosition = Vector3.right * radius;
        }
    }

    /// <summary>
    /// Box hits use the beast's box damage and double on a critical; bomb hits use bomb ATk with no
    /// critical; any other info deals 0. With ATk 40 and critical chance 25, a hit deals 80 about a
    /// quarter of the time and 40 otherwise.
    /// </summary>
    internal override IInfo DealDamage(DamageInfo info)
    {
        DamageDetails Details;

        Details = new DamageDetails();
        int damage = 0;

        if (!Dead)
        {
            bool isCritical = false;

            if (info is BoxDamageInfo)
            {
                BoxDamageInfo boxDamageInfo = (BoxDamageInfo)info;

                damage = (info as BoxDamageInfo).ATk;

                int criticalChance = boxDamageInfo.GetCriticalChance();

                isCritical = (criticalChance > 0 && Random.value <= 0.01f * criticalChance);

                damage = isCritical ? 2 * damage : damage;
            }

            if (info is BombDamageInfo)
            {
                BombDamageInfo bombDamageInfo = (BombDamageInfo)info;

                damage = (info as BombDamageInfo).ATk;
            }

            Details = new DamageDetails(damage, isCritical);

            // Damage popups appear only for positive damage and only when an info display exists.
            if (GetPlayerInfoDisplay() != null && damage > 0)
            {
                GetPlayerInfoDisplay().ShowDamage(Details, this);
            }

            HP -= Details.Damage;

            // Dead is read again after HP falls; when it now reports true, this hit runs the death
            // handling.
            if (Dead)
            {
                OnWereKilled();
            }
        }
        return Details;
    }

    /// <summary>
    /// BulletDamageInfo and MineDamageInfo, which this class creates for its own attacks, fall
    /// through to null along with any other info.
    /// </summary>
    public override IInfo Reaction(IInfo info)
    {
        if (info is BoxDamageInfo)
        {
            return DealDamage(info as BoxDamageInfo);
        }

        // 被炸弹打
        if (info is BombDamageInfo)
        {
            return DealDamage(info as BombDamageInfo);
        }

        if (info is HealInfo)
        {
            return DealHeal((HealInfo)info);
        }

        return null;
    }

    // The house never kills itself.
    public override void OnKillSelf()
    {
    }

    public override void OnWereKilled()
    {
        // Shows every smoke object, then plays four explosions, the last three with extra values
        // 0.5, 0.7 and 0.9, and a scream.
        foreach (var item in DeadSmoke)
        {
            item.SetActive(true);
        }

        SoundManager.Instance.PlaySound(SFXEnum.Explode, this.transform.position);

        SoundManager.Instance.PlaySound(SFXEnum.Explode, 0.5f, this.transform.position);

        SoundManager.Instance.PlaySound(SFXEnum.Explode, 0.7f, this.transform.position);

        SoundManager.Instance.PlaySound(SFXEnum.Explode, 0.9f, this.transform.position);

        SoundManager.Instance.PlaySound(SFXEnum.WomanScream, 1f, this.transform.position);

        // Dropping all targets stops the dead house from keeping beasts it tracked.
        Trigger.Clear();

        PlayAnimation(AvatarAnimationState.Dead);
    }

    internal void Reborn()
    {
        Dead = false;

        // HP is set straight to MaxHp, so a reborn house starts full without waiting on
        // regeneration.
        HP = MaxHp;

        foreach (var item in DeadSmoke)
        {
            item.SetActive(false);
        }

        PlayAnimation(AvatarAnimationState.Alive);
    }

    /// <summary>
    /// Resets visuals for a fresh body: hides smoke, stops the rage clip and mode, drops targets,
    /// stops the main animation, then plays the alive clip.
    /// </summary>
    public override void OnBodyBorn()
    {
        base.OnBodyBorn();

        foreach (var item in DeadSmoke)
        {
            item.SetActive(false);
        }

        Pizza_RageBuff.Stop();

        RageMode.SetActive(false);

        Trigger.Clear();

        Animation.Stop();

        PlayAnimation(AvatarAnimationState.Alive);
    }

    public override void OnBeAttacked()
    {
        base.OnBeAttacked();

        PlayAnimation(AvatarAnimationState.Beaten);

        // Regeneration pauses for 5 seconds after each hit, and a new hit restarts the full wait.
        BeAttackedTime = 5f;
    }

    public override void Init()
    {
        base.Init();

        ShowAttackRange = false;

        HouseLight.gameObject.SetActive(false);

        var firePoints = GetFirePoint();

        BeAttackedTime = 0;

        ShowRangeTime = 3;

        lastRayPlayerTime = 0;

        // Fire point objects start hidden.
        foreach (var item in firePoints)
        {
            item.SetActive(false);
        }

        nowDay = DayType.Day;
    }

    /// <summary>
    /// MaxHp only grows, to base maxHp plus the upgrade bonus (e.g. 100 + 50 = 150), and never
    /// shrinks here. Healing waits out BeAttackedTime, and the frame that finishes the wait returns
    /// without healing. HP then moves toward MaxHp by HealthRegeneration times deltaTime without
    /// overshooting: HP 140, rate 20 and delta 0.5 give 150.
    /// </summary>
    public void RestoreHp(float deltaTime)
    {
        if (MaxHp < GetAttributes().maxHp + PlayerActorData.Instance().MaxHealthPoint)
        {
            MaxHp = GetAttributes().maxHp + PlayerActorData.Instance().MaxHealthPoint;
        }

        if (BeAttackedTime > 0)
        {
            BeAttackedTime -= deltaTime;

            return;
        }

        if (HP < MaxHp && BeAttackedTime <= 0)
        {
            HP = Mathf.MoveTowards(HP, MaxHp, PlayerActorData.Instance().HealthRegeneration * deltaTime);
        }
    }

    internal override void Frozen(bool isFrozen)
    {
        // Freezing requests are ignored for the house.
        return;
    }

    /// <summary>
    /// The house does not move, so this does nothing.
    /// </summary>
    internal override void MoveToTarget(AAvatar avatar, float deltaTime)
    {

    }

    internal override void PlayAnimation(AvatarAnimationState animationState)
    {
        // Stopping first means None, Move and Attack, which return without a clip, still halt the
        // current animation.
        Animation.Stop();

        string animationSourceName = string.Empty;

        switch (animationState)
        {
            case AvatarAnimationState.None:
                return;
            case AvatarAnimationState.Move:
                return;
            case AvatarAnimationState.Beaten:
                animationSourceName = "Pizza_shop_hit";

                break;
            case AvatarAnimationState.Attack:
                return;
            case AvatarAnimationState.Dead:
                animationSourceName = "Pizza_shop_dead";

                break;
            // Alive reuses the hit clip.
            case AvatarAnimationState.Alive:
                animationSourceName = "Pizza_shop_hit";
                break;
            default:
                break;
        }

        foreach (AnimationState state in Animation)
        {
            if (state.name == animationSourceName)
            {
                Animation.clip = state.clip;

                PublicTools.RestoreAnimation(Animation, animationSourceName);

                Animation.Play();
            }
        }
    }

    internal override List<AAvatar> GetTargetList()
    {
        // Works on a copy so removing dead beasts from the trigger does not disturb this loop; the
        // returned list is again a fresh copy.
        List<BeastAvatar> beasts = new List<BeastAvatar>(Trigger.GetTargetList());
        // 移除死掉的怪
        foreach (BeastAvatar beast in beasts)
        {
            if (beast.Dead || beast.HP <= 0)
            {
                Trigger.RemoveTarget(beast);
            }
        }

        return new List<AAvatar>(Trigger.GetTargetList());
    }

    internal override void Anger(bool isAnger)
    {
        if (isAnger)
        {
            Pizza_RageBuff.Play("Pizza_RageBuff_Show");
        }
        else
        {
            Pizza_RageBuff.Play("Pizza_RageBuff_Hide");
        }

        // Every main weapon receives the rage flag through AddSpeed, both when rage starts and
        // when it ends.
        foreach (KeyValuePair<System.Type, Firearm> item in GetMainWeapon())
        {
            item.Value.AddSpeed(isAnger);
        }
    }
}
