/*
 * A bug-clip enemy that launches a bomb at its target and then destroys itself, so each one
 * attacks at most once. On death it adds the base reward and plays the death clip.
 */
using UnityEngine;
internal class BomberBugs : BeastAvatar
{
    public BomberBugs()
    {
    }

    /// <summary>
    /// Called right after a bomb launch: HP drops to zero before the entity is destroyed.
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
    /// The current clip is stopped first, so None leaves the enemy still. A clip plays only if the
    /// Animation holds a state with the chosen name; otherwise nothing plays.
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
                clipName = "Enemy_RunBug01";
                break;
            case AAvatar.AvatarAnimationState.Attack:
                clipName = "Enemy_AttackBug01";
                break;
            case AAvatar.AvatarAnimationState.Dead:
                clipName = "Enemy_DeadBug01";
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
    /// Frozen, lacking a Bomb weapon (the target is logged) or cooling down, the enemy neither
    /// launches nor self-destructs.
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
