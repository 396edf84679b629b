/*
 * Abstract base for projectile-like entities. Subclasses decide how detection and launching work,
 * while this class keeps one DamageInfo and hands it to a target's Reaction when DoAction runs.
 */
using UnityEngine;
using UnityEngine.Assertions;

internal abstract class AMissile : AMonoEntity, IAction, IDetect, IBullet
{
    public DamageInfo DamageInfo
    {
        get { return damageInfo; }
    }

    public abstract void Detect(Transform target);

    public abstract void Launch(Vector3 velocity);

    public abstract void Launch(Transform location, float time);

    public abstract void Launch(Transform targer);
    public abstract void Launch(Transform from, Transform targer);
    DamageInfo damageInfo;

    /// <summary>
    /// Sends whatever SetDamageInfo last stored, so that call has to come before any hit.
    /// </summary>
    public virtual void DoAction(IActionTarget target)
    {
        target.Reaction(this.DamageInfo);
    }

    public virtual void SetDamageInfo(DamageInfo damageInfo)
    {
        this.damageInfo = damageInfo;
    }
    public virtual void SetMovePath(MovePath movePath)
    {

    }
}
