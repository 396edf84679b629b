using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one pool of UI effects per UIEffectType, built from the serialized templates and shown on
/// the UI canvas. Lives for the whole run.
/// </summary>
internal class UI_EffectManager : MonoBehaviour
{
    private static UI_EffectManager instance;
    public static UI_EffectManager Instance
    {
        get { return instance; }
    }

    [SerializeField]
    private AUI_Effect[] effects;

    private Dictionary<UIEffectType, MonoEntityManager> manager;

    internal Dictionary<UIEffectType, MonoEntityManager> Manager
    {
        get
        {
            if (manager == null)
            {
                manager = new Dictionary<UIEffectType, MonoEntityManager>();
                foreach (AUI_Effect item in effects)
                {
                    MonoEntityManager pool = new MonoEntityManager(item);
                    pool.TrashCan.SetParent(UIManager.Instance.transform, false);
                    manager.Add(item.UIEffectType, pool);
                }
            }
            return manager;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// isWorld: position is a point in the level, shown where the main camera sees it; otherwise it
    /// is already a UI position.
    /// </summary>
    internal AUI_Effect GetUIEffect(UIEffectType type, Vector3 position, bool isWorld)
    {
        if (isWorld)
        {
            position = UIManager.Instance.ObjectWorldPosToUIWorldPos(position, CameraMove.Instance.MainCamera);
        }
        AUI_Effect effect = (AUI_Effect)Manager[type].Creat(position, Vector3.zero);
        // Drawn over the screens.
        effect.transform.parent.SetAsLastSibling();
        return effect;
    }

    internal void Recycle()
    {
        foreach (MonoEntityManager pool in Manager.Values)
        {
            pool.DestroyAllEntity();
        }
    }
}
