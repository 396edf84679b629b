/*
 * A weapon's fire-rate gate and dispatch. Update adds elapsed time since the last shot and marks
 * the weapon as cooling down until 60/rpm seconds have passed, an interval that
 * GameDefine.FireCDMultiple shortens while anger is on. Each Launcher overload refuses to fire
 * during cooldown; otherwise it resets the timer and fetches a bullet of NeedBulletId from
 * BulletManager. The multi-target overloads pick a shot point per target, play muzzle effects and
 * launch Bullet instances. The single-target overload also handles Mine, Box and Bomb, and gives
 * mines a path from a MovePath pool created on first use.
 */
using System.Collections.Generic;
using UnityEngine;

internal class Firearm : AObjectEntity
{
    #region Base Data
    private int firearmId;
    private int needBulletId;
    protected float rpm = 50;
    protected float velocity = 0.5f;
    protected float bulletRange = 100;
    #endregion



    #region Runtime Data
    /// <summary>
    /// Refreshed only in Update: Launcher resets lastLaunchTime but not this flag, so the cooldown
    /// takes effect from the next Update.
    /// </summary>
    private bool isCoolDown = false;

    protected float lastLaunchTime = 0;

    private MonoEntityManager movePathManager;

    private bool isAnger = false;
    #endregion

    public int FirearmId { get => firearmId; }
    public int NeedBulletId { get => needBulletId; }

    internal void SetFirearmId(int firearmId)
    {
        this.firearmId = firearmId;
    }

    public virtual void SetBaseAttribute(int needBulletId, float rpm, float velocity, float bulletRange)
    {
        this.needBulletId = needBulletId;
        this.rpm = rpm;
        this.velocity = velocity;
        this.bulletRange = bulletRange;
    }
    public float BulletRange
    {
        get { return bulletRange; }
    }

    public float Velocity
    {
        get { return velocity; }
    }

    public float Rpm
    {
        get { return rpm; }
    }

    public bool IsCoolingDown
    {
        get { return isCoolDown; }
    }

    internal void Update(float deltaTime)
    {
        lastLaunchTime += deltaTime;
        // Example: rpm 50 gives 60 / 50 = 1.2 s between shots, and with anger on the interval is
        // 1.2 divided by FireCDMultiple. An rpm of 0 makes the interval infinite, so the weapon
        // stays cooling down after any Update.
        isCoolDown = lastLaunchTime < 60f / Rpm / (isAnger ? GameDefine.FireCDMultiple : 1);
    }

    internal bool Launcher(GameObject[] firePoints, List<Transform> target, DamageInfo damageInfo)
    {
        if (IsCoolingDown)
        {
            return false;
        }

        // The reset happens before the targets are examined, so an empty target list still starts
        // a cooldown and still returns true.
        lastLaunchTime = 0;

        IBullet bullet = BulletManager.Instance().GetBullet(NeedBulletId);
        foreach (var item in target)
        {
            // For each target the fire point closest by straight-line distance is chosen, and the
            // strict comparison keeps the first point on ties; firePoints must not be empty, or
            // point stays null.
            float min = float.PositiveInfinity;
            GameObject point = null;

            foreach (var p in firePoints)
            {
                var dis = Vector3.Distance(item.position, p.transform.position);
                if (min > dis)
                {
                    min = dis;
                    point = p;
                }
            }
            // A hidden fire point is shown on its first use, with a glass sound, and stays active
            // for later shots.
            if (!point.activeInHierarchy)
            {
                SoundManager.Instance.PlaySound(SFXEnum.Glass, point.transform.position);
                point.gameObject.SetActive(true);
            }

            var shotEffect = (EffectGameObjectOnce)EffectManager.Instance().Creat(EffectType.GunShot, point.transform.position, Vector3.zero);
            shotEffect.transform.LookAt(item);
            shotEffect.Play();

            // Only Bullet instances are launched here; other bullet kinds get the muzzle effect,
            // but nothing is fired. The same bullet object is used for every target in the list.
            if (bullet is Bullet)
            {
                bullet.SetDamageInfo(damageInfo);
                bullet.Launch(point.transform, item);
            }

        }
        return true;
    }

    internal bool Launcher(GameObject ShotPoint, List<Transform> target, DamageInfo damageInfo)
    {
        if (IsCoolingDown)
        {
            return false;
        }

        lastLaunchTime = 0;

        IBullet bullet = BulletManager.Instance().GetBullet(NeedBulletId);
        Debug.Log(target.Count + "--" + bullet);
        foreach (var item in target)
        {
            var dis = Vector3.Distance(item.position, ShotPoint.transform.position);

            SoundManager.Instance.PlaySound(SFXEnum.Shot, ShotPoint.transform.position);
            var shotEffect = (EffectGameObjectOnce)EffectManager.Instance().Creat(EffectType.FlyGunShot, ShotPoint.transform.position, Vector3.zero);
            shotEffect.transform.LookAt(item);
            shotEffect.Play();

            if (bullet is Bullet)
            {
                bullet.SetDamageInfo(damageInfo);
                bullet.Launch(ShotPoint.transform, item);
            }

        }
        return true;
    }
    /// <summary>
    /// The pool is created on first access from a resource. OnDestroyed reads this property, so it
    /// creates the pool if it did not exist yet.
    /// </summary>
    internal MonoEntityManager MovePathManager
    {
        get
        {
            if (movePathManager == null)
            {
                MovePath movePath = Resources.Load<MovePath>("UI/Bezier/MineMovePath");
                movePathManager = new MonoEntityManager(movePath);
            }
            return movePathManager;
        }
    }

    internal bool Launcher(Transform target, DamageInfo damageInfo)
    {
        if (IsCoolingDown)
        {
            return false;
        }

        lastLaunchTime = 0;

        IBullet bullet = BulletManager.Instance().GetBullet(NeedBulletId);
        if (bullet is Bullet)
        {
            bullet.SetDamageInfo(damageInfo);
            bullet.Launch(target);
        }

        // The path has to be set before Launch, because Mine.Launch drives its flight along it.
        if (bullet is Mine)
        {
            MovePath movePath = (MovePath)MovePathManager.Creat();
            bullet.SetMovePath(movePath);
            bullet.SetDamageInfo(damageInfo);
            bullet.Launch(target, 0);
        }

        if (bullet is Box)
        {
            bullet.SetDamageInfo(damageInfo);
            bullet.Launch(target);
        }

        if (bullet is Bomb)
        {
            bullet.SetDamageInfo(damageInfo);
            bullet.Launch(target);
        }

        return true;
    }
    /// <summary>
    /// Each Init turns anger off, so the fire interval returns to the base 60/rpm.
    /// </summary>
    public override void Init()
    {
        AddSpeed(false);
    }

    public override void OnDestroyed()
    {
        // Returns every mine path to its pool. Zeroing the timer makes a reused Firearm behave as
        // if it had just fired, so it waits one full interval after its next Update.
        MovePathManager.DestroyAllEntity();
        lastLaunchTime = 0;
    }

    internal void AddSpeed(bool isAnger)
    {
        this.isAnger = isAnger;
    }
}
