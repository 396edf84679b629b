/*
 * Wraps Unity IAP: it registers the product ids, reports purchases and failures through the
 * success and failed delegates, and restores the ad-removal purchase on Apple platforms. OnEnable
 * starts initialization when the device has a network. The store then calls OnInitialized or
 * OnInitializeFailed, and later ProcessPurchase or OnPurchaseFailed for each purchase. The
 * controller and extension references are static, so they outlive the component that set them.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    //是否可用
    private static bool PurchaseAvailable = true;
    private static IStoreController m_Controller;
    private static IAppleExtensions m_AppleExtensions;
    private static IExtensionProvider m_ExtensionProvider;
    /// <summary>
    /// Set to true only when store initialization succeeds and to false when it fails, so OnEnable
    /// retries initialization after a failure but not after a success.
    /// </summary>
    public static bool InternetAvailable;

    public string[] idList;
    public string removeadsId;

    public static PurchaseManager instance;

    public delegate void BuySuccess(string str);
    public delegate void BuyFailed();

    public BuySuccess success;
    public BuyFailed failed;

    public bool isRestore;

    private Action<bool> restore;


    void Awake()
    {
    }

    private void OnEnable()
    {
        // The most recently enabled component becomes the instance.
        instance = this;
        //检查网络
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PurchaseAvailable = false;
        }
        else
        {
            PurchaseAvailable = true;
            if (!InternetAvailable)
            {
                InitUnityPurchase();
            }
        }
    }

    public void InitUnityPurchase()
    {
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        for (int i = 0; i < idList.Length; i++)
        {
            // Every id in idList is registered as consumable, and removeadsId is the only
            // non-consumable.
            builder.AddProduct(idList[i], ProductType.Consumable);
        }
        //非消耗品
        builder.AddProduct(removeadsId, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;
        m_ExtensionProvider = extensions;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // Deferred purchases only log a message through OnDeferred.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
        InternetAvailable = true;
        Debug.Log("IAP初始化成功");
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        InternetAvailable = false;
        if (error == InitializationFailureReason.PurchasingUnavailable)
        {
            print("手机设置了禁止APP内购");
        }
        Debug.Log("IAP初始化失败");
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        print("购买失败");
        if (failed != null)
        {
            failed();
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("购买成功");

        //购买成功回调
        if (success != null)
        {
            // success receives the product id before the restore check below runs.
            success(e.purchasedProduct.definition.id);
        }
        Debug.Log("当前商品id: " + e.purchasedProduct.definition.id);
        Debug.Log("是否可以恢复购买: " + isRestore);

        // Ad removal happens here only during a restore, when isRestore is true and the id is
        // literally TD_NoAD. The flag is cleared after the first match.
        if (isRestore && "TD_NoAD".Equals(e.purchasedProduct.definition.id))
        {
            ProtogenesisSDK.Instance.ShowMessage("恢复购买成功！");
            Debug.Log("恢复购买,去除广告");
            PlayerInfo.Instance().RemoveAd = true;
            isRestore = false;
        }
        //完结这一单
        return PurchaseProcessingResult.Complete;
    }
    private void OnDeferred(Product item)
    {
        print("网速慢");
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="ButtonId"></param>
    public void OnPurchaseClicked(string ButtonId)
    {
        Debug.Log("发起购买");
        // Initialization must have finished, because m_Controller is used without a check.
        m_Controller.InitiatePurchase(ButtonId);
    }

    private bool IsInitialized()
    {
        return m_Controller != null && m_ExtensionProvider != null;
    }
    /// <summary>
    /// 恢复
    /// </summary>
    public void OnRestore(Action<bool> restore)
    {
        this.restore = restore;

        // In the editor the restore only logs, and the stored callback is not called.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            
            Debug.Log("Restore success!");
        }
        else
        {
            Debug.Log("触发恢复");
            RestorePurchases();
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("没出初始化");
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("发起恢复请求");
            var appl = m_ExtensionProvider.GetExtension<IAppleExtensions>();
            // The Apple extension reports the outcome to HandleRestored.
            appl.RestoreTransactions(HandleRestored);
        }
        else
        {
            Debug.Log("恢复购买失败. 不支持这个平台. 当前平台 = " + Application.platform);
        }
    }

    void HandleRestored(bool result)
    {
        // The caller hears the result before isRestore is set.
        if(this.restore != null)
        {
            this.restore(result);
        }
        if (result)
        {
            Debug.Log("返回状态为:true");
            // Setting isRestore lets ProcessPurchase grant ad removal for a restored TD_NoAD
            // product.
            isRestore = true;
            Debug.Log("Restore success!");
        }
        else
        {
            Debug.Log("Restore Failed!");
        }
    }
}
