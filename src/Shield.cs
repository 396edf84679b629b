/*
 * A melee enemy using the shared run, attack and death clip names. Its attack fires the Box weapon
 * with a hit effect, a sound and the attack clip, and its death adds the base reward before the
 * death clip.
 */
using UnityEngine;
internal class Shield : BeastAvatar
{
    public Shield()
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
    /// Stopping first leaves None still; a clip plays only if the Animation holds a state of that
    /// name.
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
    /// Frozen, no Box weapon or cooldown skips the attack. The effect sits at the midpoint: enemy
    /// at 0 and target at 4 along x gives 2.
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
