/*
 * A melee bug enemy. Its attack fires the Box weapon at the target with a hit effect, sound and
 * attack clip, and its death adds the base reward then plays the death clip. OnKillSelf does
 * nothing.
 */
using UnityEngine;
internal class Bugs : BeastAvatar
{
    public Bugs()
    {
    }
    public override void OnKillSelf()
    {
    }
    public override void OnWereKilled()
    {
        base.OnWereKilled();
        this.PlayAnimation(AAvatar.AvatarAnimationState.Dead);
    }

    /// <summary>
    /// Stopping first means None leaves it still; the chosen clip plays only if a state of that
    /// name exists.
    /// </summary>
    internal override void PlayAnimation(AAvatar.AvatarAnimationState animationState)
    {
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
    /// Being frozen, having no Box weapon or cooling down ends the attack before any effect. The
    /// hit effect goes at the midpoint: enemy at 0 and target at 4 along x puts it at 2.
    /// </summary>
    internal override void ShotBox(AAvatar target)
    {
        if (this.IsFrozen)
            return;
        if (!this.GetMainWeapon().ContainsKey(typeof(Box)))
            return;
        Firearm firearm = this.GetMainWeapon()[typeof(Box)];
        if (firearm.IsCoolingDown)
            return;
        AUI_Effect uiEffect = UI_EffectManager.Instance.GetUIEffect(UIEffectType.mosterHit, (this.transform.position + target.transform.position) / 2f, true);
        uiEffect.Play();
        BoxDamageInfo info = new BoxDamageInfo(this);
        firearm.Launcher(target.transform, info);
        SoundManager.Instance.PlaySound(SFXEnum.ZombiesAssaulted, this.transform.position);
        this.PlayAnimation(AAvatar.AvatarAnimationState.Attack);
    }
}
