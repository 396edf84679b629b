using UnityEngine;

/// <summary>
/// On the level scene's camera: gives the game its main camera for projections and taps.
/// </summary>
internal class CameraMove : MonoBehaviour
{
    private static CameraMove instance;
    public static CameraMove Instance
    {
        get { return instance; }
    }

    private Camera mainCamera;

    internal Camera MainCamera
    {
        get
        {
            if (!mainCamera)
            {
                mainCamera = GetComponent<Camera>();
            }
            return mainCamera;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
