/*
 * A hit-scan projectile whose target-only and from-to Launch overloads apply the hit at once
 * through Detect. Detect runs DoAction on the target's BeastAvatar and then removes the bullet
 * with DestroyEntity. The from-to overload also spawns a tracer effect that is tweened to the
 * target's HitPoint child and destroys itself when the tween finishes.
 */
using UnityEngine;

internal class Bullet : AMissile
{
    public Bullet() : base()
    {
    }

    public override void Launch(Vector3 velocity)
    {
        
    }

    public override void Launch(Transform location, float time)
    {
        
    }

    public override void Launch(Transform targer)
    {
        Detect(targer);
    }

    public override void Detect(Transform target)
    {
        var avatar = target.GetComponent<BeastAvatar>();
        DoAction(avatar);
        // The bullet is removed right after applying its one hit.
        DestroyEntity();
    }

    #region Override
    public override void Launch(Transform from, Transform target)
    {
        // The tracer effect is chosen by the damage info's class; for any other class, this
        // overload plays no effect and applies no damage.
        if (DamageInfo is HelicopterDamage)
        {//遥控飞机子弹
            var bulletFly = (EffectGameObjectAllTime)EffectManager.Instance().Creat(EffectType.FlyBulletFly, from.position, Vector3.zero);
            var tween = bulletFly.GetComponent<TweenPosition>();
            tween.ResetToBeginning();
            tween.from = from.position;
            // The target needs a child named HitPoint to aim the tracer at.
            tween.to = target.Find("HitPoint").position;
            tween.SetOnFinished(() => { bulletFly.DestroyEntity(); });
            tween.Play(true);
            Detect(target);
        }
        if (DamageInfo is BulletDamageInfo)
        {
            var bulletFly = (EffectGameObjectAllTime)EffectManager.Instance().Creat(EffectType.BulletFly, from.position, Vector3.zero);
            var tween = bulletFly.GetComponent<TweenPosition>();
            tween.ResetToBeginning();
            tween.from = from.position;
            tween.to = target.Find("HitPoint").position;
            tween.SetOnFinished(() => { bulletFly.DestroyEntity(); });
            tween.Play(true);
            Detect(target);
        }

    }

    public override void Init()
    {
    }

    public override void OnDestroyed()
    {
    }
    #endregion
}
