/*
 * Base class for enemy avatars. Reaction sorts incoming info into damage or heal, and DealDamage
 * rolls freeze, critical and life-drain effects for bullets before lowering HP. A kill goes
 * through OnWereKilled to AddReward. Movement steers a CharacterController toward a target, while
 * freezing, death and respawn switch the collider, controller, ice cube and animation. Subclasses
 * supply the attack in ShotBox and the clip choice in PlayAnimation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal abstract class BeastAvatar : AAvatar
{
    private Action<int, Vector3> addGoldCoin;

    private Action<int, Vector3> addCrystalCoin;

    protected BeastAvatar()
    {
    }

    public override float CloseRange(Vector3 point)
    {
        return GetComponent<CharacterController>().radius;
    }

    public Transform InfoUIPosition
    {
        get
        {
            return transform.Find("InfoUIPosition");
        }
    }

    /// <summary>
    /// Damage depends on the info type: bullet attack with chance effects, half of MaxHp for
    /// helicopter fire, or the mine's attack. An enemy already dead returns before any roll, so
    /// later hits do not reach OnWereKilled and its reward again.
    /// </summary>
    internal override IInfo DealDamage(DamageInfo info)
    {
        if (this.Dead)
        {
            return info;
        }
        int damage = 0;
        bool isCrt = false;
        bool frozen = false;
        if (info is BulletDamageInfo)
        {
            int frozenChance = ((BulletDamageInfo)info).GetFrozenChance();
            // Chances are percentages: a frozenChance of 25 freezes when Random.value is at most
            // 0.25, and zero never freezes.
            frozen = (frozenChance > 0 && UnityEngine.Random.value <= 0.01f * frozenChance);
            if (frozen)
            {
                Buff attachment = new Buff(BuffType.frozen, 3f);
                this.AddBuff("Frozen", attachment);
            }
            damage = ((BulletDamageInfo)info).ATk;
            int criticalChance = ((BulletDamageInfo)info).GetCriticalChance();
            isCrt = (criticalChance > 0 && UnityEngine.Random.value <= 0.01f * criticalChance);
            // A critical hit doubles the damage, so ATk 40 becomes 80.
            damage = ((!isCrt) ? damage : (2 * damage));
            int drainLifePoint = ((BulletDamageInfo)info).GetDrainLifePoint();
            // Life drain heals the shooter by a rounded percentage of the final damage. For
            // example, 80 damage with drainLifePoint 5 heals 4; a result under 0.5 rounds to 0 and
            // no heal is sent.
            int healPoint = Mathf.RoundToInt(damage * drainLifePoint * 0.01f);
            if (healPoint > 0)
            {
                HealInfo healInfo = new HealInfo(this, healPoint);
                info.User.DealHeal(healInfo);
            }
            EffectGameObjectOnce effectGameObjectOnce = (EffectGameObjectOnce)EffectManager.Instance().Creat(EffectType.GunHit, this.transform.Find("HitPoint").position, Vector3.zero);
            effectGameObjectOnce.transform.eulerAngles = this.transform.eulerAngles;
            effectGameObjectOnce.Play();
        }
        if(info is HelicopterDamage)
        {
            // Ignores current HP: with MaxHp 101 each helicopter hit deals 50.
            damage = Mathf.RoundToInt(Mathf.FloorToInt(MaxHp / 2f));
            EffectGameObjectOnce effectGameObjectOnce = (EffectGameObjectOnce)EffectManager.Instance().Creat(EffectType.FlyGunHit, this.transform.Find("HitPoint").position, Vector3.zero);
            effectGameObjectOnce.transform.eulerAngles = this.transform.eulerAngles;
            effectGameObjectOnce.Play();
            Debug.Log("被直升机打了" + damage);
        }
        if (info is MineDamageInfo)
        {
            damage = ((MineDamageInfo)info).MineATK;
        }
        // Any other info type leaves damage at 0, so HP is unchanged and no number is shown.
        DamageDetails details = new DamageDetails(damage, isCrt);
        if (this.GetPlayerInfoDisplay() != null && damage > 0)
        {
            this.GetPlayerInfoDisplay().ShowDamage(details, this);
        }
        this.HP -= details.Damage;
        // Death is tested after the HP change, so only the hit that makes Dead true triggers
        // OnWereKilled.
        if (this.Dead)
        {
            this.OnWereKilled();
        }
        return info;
    }

    /// <summary>
    /// Dead enemies and unlisted info types get null. Helicopter fire is tested first, so it never
    /// enters the explosion logic.
    /// </summary>
    public override IInfo Reaction(IInfo info)
    {
        if (this.Dead)
        {
            return null;
        }
        if (info is HelicopterDamage)
        {
            return this.DealDamage((HelicopterDamage)info);
        }


        if (info is BulletDamageInfo)
        {
            // On an explosion with a nonzero radius, every other enemy in the sphere takes the
            // full bullet through its own DealDamage, with separate freeze, critical and drain
            // rolls. This all happens before this enemy is hit.
            bool explodeChance = ((BulletDamageInfo)info).GetExplodeChance();
            if (explodeChance)
            {
                float explosiveRadius = ((BulletDamageInfo)info).GetExplosiveRadius();
                if (explosiveRadius != 0f)
                {
                    SkillExplosiveBullets skill = SkillManager.Instance().GetSkill<SkillExplosiveBullets>();
                    EffectGameObjectOnce effectGameObjectOnce = (EffectGameObjectOnce)EffectManager.Instance().Creat(EffectType.BulletExplode, this.transform.position, Vector3.zero);
                    // The effect scale is the square root of radius over the skill's base value:
                    // radius 4 over base 1 plays at scale 2.
                    effectGameObjectOnce.Play(Mathf.Pow(explosiveRadius / skill.GetValue(1), 0.5f));
                    RaycastHit[] hits = Physics.SphereCastAll(this.transform.position, explosiveRadius, Vector3.forward, 0f);
                    List<AAvatar> avatars = new List<AAvatar>();
                    foreach (RaycastHit raycastHit in hits)
                    {
                        AAvatar beast = raycastHit.transform.GetComponentInParent<BeastAvatar>();
                        // The struck enemy is skipped here and takes the bullet's damage once
                        // below; an enemy with several colliders is hit once.
                        if (beast && beast != this && !avatars.Contains(beast))
                        {
                            avatars.Add(beast);
                            beast.DealDamage((DamageInfo)info);
                        }
                    }
                    // Counts bullets since the last explosion: it is reset here and raised on each
                    // non-exploding hit. An exploding bullet with zero radius leaves it unchanged.
                    PlayerActorData.Instance().ExplosiveBulletPreposition = 0;
                }
            }
            else
            {
                PlayerActorData.Instance().ExplosiveBulletPreposition++;
            }
            return this.DealDamage((BulletDamageInfo)info);
        }
        else
        {
            if (info is MineDamageInfo)
            {
                return this.DealDamage((MineDamageInfo)info);
            }
            if (info is HealInfo)
            {
                return this.DealHeal((HealInfo)info);
            }
            return null;
        }
    }

    public override void OnWereKilled()
    {
        this.AddReward();
    }

    /// <summary>
    /// Drop values come from the avatar table. Gold is DropGold times GoldMultiple, rounded, so 10
    /// at 1.5 gives 15. Only bosses add crystals, DropCrystal plus BossCrystals. Either reward is
    /// skipped when it is zero or less.
    /// </summary>
    public void AddReward()
    {
        AvatarTable avatarTable = (AvatarTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Avatar, this.GetAvatarID());
        int gold = Mathf.RoundToInt(avatarTable.DropGold * PlayerActorData.Instance().GoldMultiple);
        if (this.avatarClass == AvatarClass.Boss)
        {
            int crystals = avatarTable.DropCrystal + PlayerActorData.Instance().BossCrystals;
            if (crystals > 0)
            {
                PlayerInfo.Instance().AddCrystal(crystals, this.transform.position);
            }
        }
        if (gold > 0)
        {
            PlayerInfo.Instance().AddCoin(gold, base.transform.position, true);
        }
    }

    internal void OnDeadAnimOver()
    {
        actorObject.DestroyEntity();
    }

    /// <summary>
    /// Turns back on the collider and controller that DeadMan disabled, so a reused entity can be
    /// hit and move again.
    /// </summary>
    public override void OnBodyBorn()
    {
        base.OnBodyBorn();
        base.GetComponent<BoxCollider>().enabled = true;
        GetCharacter().enabled = true;
        this.PlayAnimation(AAvatar.AvatarAnimationState.Move);
    }

    /// <summary>
    /// The unfreeze callback that hides the ice cube is set before every show or hide. A living
    /// frozen enemy shows the ice and stops animating, a dead one plays its death clip, and a
    /// living thawed one resumes moving.
    /// </summary>
    internal override void Frozen(bool isFrozen)
    {
        this.isFrozen = isFrozen;
        this.IceCube.SetUnFrozenCallBack(delegate
        {
            this.IceCube.gameObject.SetActive(false);
        });
        this.IceCube.Frozen(isFrozen);
        if (isFrozen && !this.Dead)
        {
            this.IceCube.gameObject.SetActive(true);
            base.Animation.Stop();
        }
        else if (this.Dead)
        {
            this.PlayAnimation(AAvatar.AvatarAnimationState.Dead);
        }
        else
        {
            this.PlayAnimation(AAvatar.AvatarAnimationState.Move);
        }
    }

    internal override void MoveToTarget(AAvatar target, float Deltaime)
    {
        if (this.GetCharacter() == null || this.IsFrozen)
        {
            return;
        }
        Vector3 offset = target.transform.position - base.transform.position;
        Vector3 direction = offset;
        direction.Normalize();
        // Skipping a zero offset avoids giving LookRotation a zero direction. Turning is capped at
        // 15 degrees times Deltaime per call.
        if (offset.sqrMagnitude > 0f)
        {
            Quaternion lookRotation = Quaternion.LookRotation(offset, Vector3.up);
            base.transform.rotation = Quaternion.RotateTowards(base.transform.rotation, lookRotation, 15.0f * Deltaime);
        }
        if (!this.GetCharacter().isGrounded)
        {
            this.GetCharacter().Move(UnityEngine.Vector3.down * 9.8f * Deltaime);
        }
        // Speed falls with the facing angle: 0 degrees is full moveSpeed, 45 is half, and 90 or
        // more is zero, so the enemy turns before advancing.
        this.GetCharacter().SimpleMove(GameData.GameTimeScale * this.GetAttributes().moveSpeed * Mathf.Clamp01(1f - Vector3.Angle(base.transform.forward, direction) / 90f) * direction);
    }
    public override void OnDestroyed()
    {
        base.OnDestroyed();
        this.IceCube.gameObject.SetActive(false);
        base.transform.position = UnityEngine.Vector3.right * 1000f;
    }
    internal override List<AAvatar> GetTargetList()
    {
        Debug.Log("怪物");
        return new List<AAvatar>();
    }
    internal override void Anger(bool isAnger)
    {
    }
    /// <summary>
    /// Disabling the collider and controller stops further hits and movement; OnBodyBorn reverses
    /// both.
    /// </summary>
    protected override void DeadMan()
    {
        base.DeadMan();
        base.GetComponent<BoxCollider>().enabled = false;
        GetCharacter().enabled = false; 
        this.RemoveAllBuff();
        this.RemoveAllDeBuff();
    }

    internal abstract void ShotBox(AAvatar target);
    internal abstract override void PlayAnimation(AAvatar.AvatarAnimationState animationState);
}
