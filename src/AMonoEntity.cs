/*
 * Base for scene objects that go through a MonoEntityManager: subclasses supply Init and
 * OnDestroyed, and SetManager records the manager only when it is that concrete type.
 */
using UnityEngine;

internal abstract class AMonoEntity : MonoBehaviour, IEntity
{
    private MonoEntityManager manager;

    /// <summary>
    /// 初始化
    /// </summary>
    public abstract void Init();

    /// <summary>
    /// 销毁时处理
    /// </summary>
    public abstract void OnDestroyed();

    [ContextMenu("DestroyEntity")]

    public void DestroyEntity()
    {
        // Uses the manager without a null check, so SetManager must first have been given a
        // MonoEntityManager.
        manager.DestoryEntity(this);
    }
    public IEntityManager GetManager()
    {
        return manager;
    }

    public void SetManager(IEntityManager manager)
    {
        if (manager is MonoEntityManager)
        {
            this.manager = (MonoEntityManager)manager;
        }
    }
}
