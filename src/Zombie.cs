/*
 * A melee enemy using the shared run, attack and death clip names. Its attack launches the Box
 * weapon with a hit effect, a sound and the attack clip, and its death adds the base reward then
 * plays the death clip.
 */
using UnityEngine;
internal class Zombie : BeastAvatar
{
    public Zombie()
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
    /// Stopping first leaves None still; a missing state name means nothing plays.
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
    /// The attack is skipped while frozen, without a Box weapon or during cooldown. The hit effect
    /// goes midway between this enemy and the target.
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
