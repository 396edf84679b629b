/*
 * A melee enemy whose death spawns one enemy of ID 1109 at each ChildBornPoint, turned toward the
 * player. Each spawned child is registered with the beast info UI before this enemy plays its
 * death clip. Its attack uses the Box weapon with a hit effect, sound and attack clip.
 */
using UnityEngine;

internal class Boxer : BeastAvatar
{
    /// <summary>
    /// One child spawns per entry; an empty array spawns none.
    /// </summary>
    [SerializeField]
    private GameObject[] ChildBornPoint;

    public Boxer()
    {
    }
    public override void OnKillSelf()
    {
    }
    public override void OnWereKilled()
    {
        base.OnWereKilled();
        for(int i=0 ;i < ChildBornPoint.Length; i++)
        {
            // Zeroing y keeps each child's facing level, so it points at the player only
            // horizontally.
            Vector3 dir = GameData.Instance().Player.GetContainer().transform.position - transform.position;
            ActorObject child = ActorObjManager.Instance().CreatEnemy(1109, ChildBornPoint[i].transform.position, new Vector3(dir.x, 0, dir.z));
            UI_BeastInfo.Current.AddBeastInfo(child.GetContainer());
        }
        this.PlayAnimation(AAvatar.AvatarAnimationState.Dead);
    }
    /// <summary>
    /// Stopping first leaves None still, and a missing state name plays nothing.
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
                clipName = "Enemy_RunBox01";
                break;
            case AAvatar.AvatarAnimationState.Attack:
                clipName = "Enemy_AttackBox01";
                break;
            case AAvatar.AvatarAnimationState.Dead:
                clipName = "Enemy_DeadBox01";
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
    /// Frozen, no Box weapon or cooldown skips the attack silently. The hit effect sits halfway
    /// between this enemy and the target.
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
