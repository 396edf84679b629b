using UnityEngine;

/// <summary>
/// The native side's messages to the player: a short toast through the Android bridge. Lives for
/// the whole run.
/// </summary>
internal class ProtogenesisSDK : MonoBehaviour
{
    private static ProtogenesisSDK instance;
    public static ProtogenesisSDK Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    internal void ShowMessage(string message)
    {
        AndroidSDK.Instance.ShowToast(message);
    }
}
