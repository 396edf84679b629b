using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Program.Tests;

/// <summary>
/// Issue 7, jobs 4 and 7: the remove-ads button stays hidden (ShowReMoveBtn), so the purchase is followed from
/// its handler in this process: the boot objects it needs, the lobby screen, and its button's onClick.
/// </summary>
[Collection("Engine in process")]
public class RemoveAdsPurchase
{
    static GameObject Boot(string type) => new GameObject(type).AddComponent(Type.GetType(type + ", Program")).gameObject;

    [Fact]
    public void PurchaseFailsUnpaidWithAToastAndOnlyTheTestsPaidAnswerRemovesAds()
    {
        string folder = Directory.CreateTempSubdirectory("prefs-").FullName;
        PlayerPrefs.FilePath = Path.Combine(folder, "PlayerPrefs.json");
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            // ApplicationMain's Awake loads the saves; disabled, it starts no state machine.
            Boot("ApplicationMain").GetComponent<MonoBehaviour>().enabled = false;
            Boot("AndroidSDK");
            Boot("ProtogenesisSDK");
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Boot/PurchaseManager"));
            var lobby = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/UI_Login"));
            Host.Frames(1);
            var removeAd = lobby.transform.Find("RemoveAd");
            Assert.False(removeAd.gameObject.activeInHierarchy);

            removeAd.GetComponent<Button>().onClick.Invoke();
            Assert.Contains("InitiatePurchase(TD_NoAD) -> failed", log.ToString());
            Assert.Contains("currentActivity.ShowToast(购买失败!)", log.ToString());
            Assert.DoesNotContain("购买成功", log.ToString());

            StoreController.TestAnswersPaid = true;
            removeAd.GetComponent<Button>().onClick.Invoke();
            Assert.Contains("currentActivity.ShowToast(购买成功!)", log.ToString());
            Assert.Equal("True", Game.Saved(File.ReadAllText(PlayerPrefs.FilePath), "PlayerInfo", "RemoveAd"));
        }
        finally
        {
            StoreController.TestAnswersPaid = false;
            Console.SetOut(console);
            Directory.Delete(folder, true);
        }
    }
}
