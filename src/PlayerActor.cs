/*
 * Runs the player's automatic fire as a two-state cycle. idel counts calls up to a threshold.
 * attack then shoots at the first living target from the avatar's list, throws a mine when one is
 * allowed, and returns to idel.
 */
using System.Collections.Generic;
using UnityEngine;

class PlayerActor : AActor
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
        /// 攻击
        /// </summary>
        attack,
    }

    BeastState nowState;
    BeastState NowState
    {
        get { return nowState; }
        set
        {
            if (nowState != value)
            {
                nowState = value;
            }
        }
    }

    /// <summary>
    /// Counts calls, not time, and is compared with 5 times Time.deltaTime over GameData's
    /// DeltaTime. When those two match, the threshold is 5 and a state acts on the seventh call,
    /// because the check comes before think++.
    /// </summary>
    int think;

    public override void Init()
    {
    }
    public override void OnDestroyed()
    {
        nowState = BeastState.idel;
        think = 0;
    }
    PointMine GetNowMineTarget()
    {
        PointMine mine=null;
        // No mine point is chosen once placed mines reach MineMaxCount, which is 0 without the
        // skill. The point group is picked uniformly, because Random.Range with ints excludes the
        // upper bound.
        if (BulletManager.Instance().GetNowBullet(typeof( Mine)).Count < PlayerActorData.Instance().MineMaxCount)
        {
            List<int> points = PointManager.Instance().GetPointGroupIdsFromType(PointType.Mine);
            if (points.Count >0)
            {
                int index = UnityEngine.Random.Range(0, points.Count);
                mine = (PointMine)PointManager.Instance().GetPointGroup(PointType.Mine, points[index]);
            }
        }      
        return mine;
    }
    void IdelUpdata()
    {
        if (think > 5*(Time.deltaTime/ GameData.Instance().DeltaTime))
        {
            think = 0;
            NowState = BeastState.attack;
        }
        think++;
    }

    void AttackUpdate()
    {

        if (think > 5 * (Time.deltaTime / GameData.Instance().DeltaTime))
        {
            List<AAvatar> beasts = ((AAvatar)GetContainer()).GetTargetList();
            AAvatar target = null;
            if (beasts.Count > 0)
            {
                target = beasts[0];
                // Dead or zero-HP entries are removed from the front of the returned list until a
                // living one is found or none is left. Shooting and throwing a mine can both
                // happen in the same step.
                while (target != null && (target.Dead || target.HP <= 0))
                {
                    beasts.RemoveAt(0);
                    target = beasts.Count > 0 ? beasts[0] : null;
                }
            }
            PointMine mine = GetNowMineTarget();
            if (target)
            {
                ((PlayerAvatar)GetContainer()).ShotBullet(target);
            }
            if (mine)
            {
                ((PlayerAvatar)GetContainer()).ThrowMine(mine);

            }
            think = 0;
            NowState = BeastState.idel;
        }
        think++;
    }

    public override void OnEnterContainer(IContainer container)
    {
    }

    public override void OnExitContainer(IContainer container)
    {
    }

    public override void Update(float deltaTime)
    {
        if (GetContainer() != null)
        {
            switch (nowState)
            {
                case BeastState.idel:
                    IdelUpdata();
                    break;
                case BeastState.attack:
                    AttackUpdate();
                    break;
                default:
                    break;
            }
        }
    }

   
}
