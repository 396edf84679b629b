/*
 * A bomber using the shared Enemy_Run01, Attack01 and Dead01 clips. Its attack launches a bomb and
 * then destroys itself, so it strikes at most once, and its death adds the base reward before the
 * death clip.
 */
using UnityEngine;
internal class BomberMan : BeastAvatar
{
    public BomberMan()
    {
    }
    /// <summary>
    /// Used after a launch: HP reaches zero, then the entity is destroyed.
    /// </summary>
    public override void OnKillSelf()
    {
        this.HP -= this.HP;
        this.DestroyEntity();
    }
    
    public override void OnWereKilled()
    {
        base.OnWereKilled();
        this.PlayAnimation(AAvatar.AvatarAnimationState.Dead);
    }
    
    /// <summary>
    /// Stopping first means None leaves it still. A missing state name plays nothing, and each
    /// change is logged with the instance ID.
    /// </summary>
    internal override void PlayAnimation(AAvatar.AvatarAnimationState animationState)
    {
        UnityEngine.Debug.Log(animationState + "-----" + this.GetInstanceID());
        base.Animation.Stop();
        string clipName = string.Empty;
        switch (animationState)
        {
            case AAvatar.AvatarAnimationState.None:
                return;
            case AAvatar.AvatarAnimationState.Move:
                clipName = "Enemy_Run01";
                break;
            case AAvatar.AvatarAnimationState.Attack:
                clipName = "Enemy_Attack01";
                break;
            case AAvatar.AvatarAnimationState.Dead:
                clipName = "Enemy_Dead01";
                break;
        }
        foreach (AnimationState state in base.Animation)
        {
            if (state.name != clipName)
                continue;
            base.Animation.clip = state.clip;
            base.Animation.Play();
        }
    }
    /// <summary>
    /// Frozen, no Bomb weapon (the target is logged) or cooling down: the method returns with no
    /// launch and no self-destruct.
    /// </summary>
    internal override void ShotBox(AAvatar target)
    {
        if (this.IsFrozen)
            return;
        if (!this.GetMainWeapon().ContainsKey(typeof(Bomb)))
        {
            UnityEngine.Debug.Log(target);
            return;
        }
        Firearm firearm = this.GetMainWeapon()[typeof(Bomb)];
        if (firearm.IsCoolingDown)
            return;
        BombDamageInfo info = new BombDamageInfo(this);
        firearm.Launcher(target.transform, info);
        this.OnKillSelf();
    }
}
