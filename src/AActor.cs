using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 行为执行者
/// </summary>
abstract class AActor : AObjectEntity, IContent ,IComparer<AAvatar>
{
    private IContainer MyContainer;
    private ActorData actorData;
    /// <summary>
    /// 持续更新
    /// </summary>
    /// <param name="deltaTime"></param>
    public abstract void Update(float deltaTime);
    /// <summary>
    /// 设置容器，对容器的成功与失败做出不同的处理
    /// </summary>
    /// <param name="container"></param>
    public void SetContainer(IContainer container)
    { 
        // Both hooks run before MyContainer is updated, so GetContainer() inside them still
        // returns the previous container. OnExitContainer is passed null, not the container being
        // left.
        if (container != null)
        {
            OnEnterContainer(container);
        }
        else
        {
            OnExitContainer(container);
        }
        MyContainer = container;
    }
    /// <summary>
    /// 获得容器
    /// </summary>
    /// <returns></returns>
    public IContainer GetContainer()
    { 
        return MyContainer;
    }
    /// <summary>
    /// 按距离玩家距离排序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int Compare(AAvatar x, AAvatar y)
    {
        // Distance ignores height because the vertical part of each offset is removed, so an
        // offset of (3, 10, 4) counts as 5. Sorting with this puts the nearest avatar first. The
        // container must be an AAvatar.
        var myPosition = ((AAvatar)GetContainer()).transform.position;
        var XVector = x.transform.position - myPosition;
        var YVector = y.transform.position - myPosition;
        float XDistance = (XVector - Vector3.Dot(XVector, Vector3.up) * Vector3.up).magnitude;
        float YDistance = (YVector - Vector3.Dot(YVector, Vector3.up) * Vector3.up).magnitude;
        return XDistance.CompareTo(YDistance);
    }
    /// <summary>
    /// 判断对方是不是自己的阵营
    /// </summary>
    /// <param name="aAvatar"></param>
    /// <returns></returns>
    internal bool IsOpposing(AAvatar aAvatar)
    {
        FactionRelationship faction = FactionRelationship.Indifference;
        // This is true as soon as any of this avatar's factions reports Opposing; an avatar with
        // no factions opposes nobody.
        List<Faction> factions=((AAvatar)GetContainer()).GetFaction();
        foreach (var item in factions)
        {
            faction = item.GetActorRelationship(aAvatar);
            if (faction == FactionRelationship.Opposing)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 进入容器时做的事
    /// </summary>
    /// <param name="container"></param>
    public virtual void OnEnterContainer(IContainer container)
    { 
    
    }
    /// <summary>
    /// 退出容器时做的事情
    /// </summary>
    /// <param name="container"></param>
    public virtual void OnExitContainer(IContainer container)
    { 
    
    }
    /// <summary>
    /// 绑定Data
    /// </summary>
    /// <param name="actorData"></param>
    public void SetActorData(ActorData actorData) 
    {
        this.actorData = actorData;
    }
    /// <summary>
    /// 返回绑定的Data
    /// </summary>
    /// <returns></returns>
    public ActorData GetActorData()
    { 
        return actorData;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
    }
    /// <summary>
    /// 销毁
    /// </summary>
    public override void OnDestroyed()
    {
        // The fields are cleared directly, so OnExitContainer does not run here.
        MyContainer = null;
        actorData = null;
    }
}
