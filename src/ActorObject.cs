using UnityEngine;

/// <summary>
/// Ties one AActor for behaviour, one AAvatar as the body, and one ActorData together.
/// </summary>
class ActorObject : AObjectEntity
{
    /// <summary>
    /// 行动数据
    /// </summary>
    public ActorData actorData;
    /// <summary>
    /// 行动内容
    /// </summary>
    protected AActor content;
    /// <summary>
    /// 行动载体
    /// </summary>
    protected AAvatar container;

    public override void Init()
    {
    }

    public override void OnDestroyed()
    {
        // Container and content must both be set, or this throws.
        container.DestroyEntity();
        content.DestroyEntity();
        actorData = null;
        container = null;
    }
    /// <summary>
    /// 设置内部含有的Data
    /// </summary>
    /// <param name="_actorData"></param>
    public void SetActorData(ActorData _actorData)
    {
        actorData = _actorData;
    }
    /// <summary>
    /// 设置必要的容器
    /// </summary>
    /// <param name="_container"></param>
    public void SetAvatar(IContainer _container)
    {
        // An argument of another type is ignored and the previous value is kept.
        if (_container is AAvatar)
        {
            container = (AAvatar)_container;
        }
    }
    /// <summary>
    /// 设置必要的行为表示
    /// </summary>
    /// <param name="_content"></param>
    public void SetActor(IContent _content)
    {
        if (_content is AActor)
        {
            content = (AActor)_content;
        }
    }
    /// <summary>
    /// 绑定容器和活动状态
    /// 同时容器绑定行为表示和行为本体AObject
    /// </summary>
    public void BindingAvatar()
    {
        // Needs SetAvatar and SetActor first. AddContent keeps an avatar's first content, so if
        // one is already bound, this content points at the avatar but the avatar keeps the old
        // one.
        content.SetContainer(container);
        container.AddContent(content);
        container.SetActorObject(this);
    }
    /// <summary>
    /// 绑定数据和活动状态
    /// </summary>
    public void BindingData()
    {
        // SetActorData and SetAvatar must be called first. The avatar set here is what
        // ActorData.GetAvatar returns.
        content.SetActorData(actorData);
        actorData.SetAvatar(container);
    }
    /// <summary>
    /// 获得数据
    /// </summary>
    /// <returns></returns>
    public ActorData GetActorData()
    { 
        return actorData;
    }
    /// <summary>
    /// 获得内容
    /// </summary>
    /// <returns></returns>
    public AActor GetContent()
    { 
        return content;
    }
    /// <summary>
    /// 获得容器
    /// </summary>
    /// <returns></returns>
    public AAvatar GetContainer()
    { 
        return container;
    }
    /// <summary>
    /// 更新逻辑
    /// </summary>
    /// <param name="deltatime"></param>
    internal void Update(float deltatime)
    {
        // Unity's bool conversion is false for a null or destroyed avatar.
        if (GetContainer())
        {
            GetContainer().AvatarUpdate(deltatime);
        }
    }
}
