/*
 * Drives an enemy through a four-state loop: wait for a random time, chase the player's avatar,
 * pause in idel, then attack. While in reach it shoots a box; out of reach it chases again. think
 * accumulates GameData's DeltaTime as a timer shared by all states, and each state change plays a
 * matching animation on the container. Update does nothing while the container is missing or dead.
 */
using System;
using UnityEngine;

class BeastActor : AActor
{
    /// <summary>
    /// 行为状态
    /// </summary>
    enum BeastState 
    {
        /// <summary>
        /// 空闲
        /// </summary>
        idel,
        /// <summary>
        /// 追逐玩家
        /// </summary>
        chase,
        /// <summary>
        /// 等待
        /// </summary>
        wait,
        /// <summary>
        /// 攻击
        /// </summary>
        Attack
    }
    float think;
    /// <summary>
    /// 当前行为状态
    /// </summary>
    BeastState nowState = BeastState.wait;
    /// <summary>
    /// An animation plays only on an actual change of state; entering Attack plays nothing here.
    /// </summary>
    BeastState NowState
    {
        get { return nowState; }
        set 
        {
            if (nowState != value)
            {
                nowState = value;
                switch (nowState)
                {
                    case BeastState.idel:
                        ((AAvatar)GetContainer()).PlayAnimation(AAvatar.AvatarAnimationState.None);
                        break;
                    case BeastState.chase:
                        ((AAvatar)GetContainer()).PlayAnimation(AAvatar.AvatarAnimationState.Move);
                        break;
                    case BeastState.wait:
                        ((AAvatar)GetContainer()).PlayAnimation(AAvatar.AvatarAnimationState.None);
                        break;
                    case BeastState.Attack:
                        break;
                    default:
                        break;
                }
            }
        }
    }
    AAvatar target;
    public AAvatar Target
    {
        get { return target; }
        set
        {
            if (target != value)
            {
                target = value;
            }
        }
    }
    float waitFrame=-1;
    /// <summary>
    /// Rolled once between the table's WaitFrameMin and WaitFrameMax for this avatar ID, then kept
    /// until Init sets it back to -1.
    /// </summary>
    public float WaitFrame
    {
        get 
        {
            if (waitFrame<0)
            {
                AvatarTable avatarTable = (AvatarTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Avatar, ((AAvatar)GetContainer()).GetAvatarID());
                waitFrame = UnityEngine.Random.Range(avatarTable.WaitFrameMin, avatarTable.WaitFrameMax);
            }
            return waitFrame;
        }
    }
    public override void Init()
    {
        nowState = BeastState.wait;
        waitFrame = -1;
        think = 0;
    }
    public override void OnDestroyed()
    {
        SetContainer(null);
    }
    /// <summary>
    /// 玩家附近
    /// </summary>
    void AttackUpdate()
    {
        // The threshold is 0, so once think is above 0 the check runs on every call. The first
        // call after a reset only adds DeltaTime, and the next one acts.
        if (think > 0 * GameData.GameTimeScale)
        {
            think = 0;
            if (!IsReachRange())
            {
                NowState = BeastState.chase;
            }
            else
            {
                ((BeastAvatar)GetContainer()).ShotBox(Target);
            }
            
        }
        think += GameData.Instance().DeltaTime;
    }
    void IdelUpdata()
    {
        if (think > 0 * GameData.GameTimeScale)
        {
            think = 0;
            NowState = BeastState.Attack;
        }
        think += GameData.Instance().DeltaTime;
    }
    void WaitUpdate()
    {
        if (think > WaitFrame * GameData.GameTimeScale)
        {
            think = 0;
            NowState = BeastState.chase;
        }
        think += GameData.Instance().DeltaTime;
    }
    void ChaseUpdata(float deltaTime)
    {
        // The target is always the player's avatar, refreshed on every chase step, and think is
        // held at 0 while moving.
        Target = GameData.Instance().Player.GetContainer();
        ((AAvatar)GetContainer()).MoveToTarget(Target, deltaTime);
        think = 0;
        if (IsReachRange())
        {
            NowState = BeastState.idel;
        }
    }
    bool IsReachRange()
    {
        AAvatar aAvatar = ((AAvatar)GetContainer());
        // The target counts as reached when the gap left after both close ranges is at most 0.1: a
        // distance of 3 with close ranges 1.2 and 1.75 leaves 0.05, so true.
        float distance = Vector3.Distance(Target.transform.position, aAvatar.transform.position);
        float closeDistance = Target.CloseRange(aAvatar.transform.position) + aAvatar.CloseRange(Target.transform.position);
        if (distance - closeDistance <= 0.1)
        {
            return true;
        }
        return false;
    }
    public override void OnEnterContainer(IContainer container)
    {
        base.OnEnterContainer(container);
    }

    public override void OnExitContainer(IContainer container)
    {
        base.OnExitContainer(container);
    }

    public override void Update(float deltaTime)
    {
        if (GetContainer() == null || ((AAvatar)GetContainer()).Dead)
        {
            return;
        }
        switch (NowState)
        {
            case BeastState.idel:
                IdelUpdata();
                break;
            case BeastState.chase:
                ChaseUpdata(deltaTime);
                break;
            case BeastState.Attack:
                AttackUpdate();
                break;
            case BeastState.wait:
                WaitUpdate();
                break;
            default:
                break;
        }

    }

}
