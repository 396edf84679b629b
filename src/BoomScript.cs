using System;
using UnityEngine;

/// <summary>
/// Bursts currency icons (GoldEntity) at a point and flies each to a HUD target along a MovePath;
/// each icon reports its share of the amount on arrival. At most maxCount icons fly, sharing the
/// amount so that the shares add up to it.
/// </summary>
internal class BoomScript : MonoBehaviour
{
    [SerializeField]
    private GoldEntity goldEntity;
    [SerializeField]
    private MovePath movePath;
    [SerializeField]
    private Sprite goldSprite;
    [SerializeField]
    private Sprite crystalSprite;
    [SerializeField]
    private Sprite bloodSprite;
    [SerializeField]
    private int maxCount = 10;
    /// <summary>
    /// Icons start scattered up to this far from the burst point (UI world units).
    /// </summary>
    [SerializeField]
    private float radius;

    private MonoEntityManager goldManager;
    private MonoEntityManager pathManager;

    private MonoEntityManager GoldManager
    {
        get
        {
            if (goldManager == null)
            {
                goldManager = new MonoEntityManager(goldEntity);
                goldManager.TrashCan.SetParent(transform, false);
            }
            return goldManager;
        }
    }

    private MonoEntityManager PathManager
    {
        get
        {
            if (pathManager == null)
            {
                pathManager = new MonoEntityManager(movePath);
                pathManager.TrashCan.SetParent(transform, false);
            }
            return pathManager;
        }
    }

    /// <summary>
    /// isWorld: from is a point in the level, shown where the main camera sees it.
    /// </summary>
    internal void OnBoom(Vector3 from, int count, CurrencyType type, Action<int> onArrive, Transform target, bool isWorld = false)
    {
        if (isWorld)
        {
            from = UIManager.Instance.ObjectWorldPosToUIWorldPos(from, CameraMove.Instance.MainCamera);
        }
        int icons = Mathf.Min(count, maxCount);
        for (int i = 0; i < icons; i++)
        {
            Vector3 position = from + new Vector3(UnityEngine.Random.Range(-radius, radius), UnityEngine.Random.Range(-radius, radius), 0);
            GoldEntity gold = (GoldEntity)GoldManager.Creat(GoldManager.TrashCan, position, Vector3.zero);
            // 7 over 3 icons gives 3, 2, 2.
            gold.MyValue = count / icons + (i < count % icons ? 1 : 0);
            gold.SetMovePath((MovePath)PathManager.Creat());
            gold.StartTween(type == CurrencyType.Gold, GetSprite(type), i, target, onArrive);
        }
    }

    /// <summary>
    /// Ends every flight at once; icons still flying report their value as they go.
    /// </summary>
    internal void RecoverAll()
    {
        PathManager.DestroyAllEntity();
        GoldManager.DestroyAllEntity();
    }

    private Sprite GetSprite(CurrencyType type)
    {
        switch (type)
        {
            case CurrencyType.Gold:
                return goldSprite;
            case CurrencyType.Crystal:
                return crystalSprite;
            default:
                return bloodSprite;
        }
    }
}
