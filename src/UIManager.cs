/*
 * Singleton that owns every screen under its canvas. LoadUI finds a child or instantiates a prefab
 * from Resources/UI, caches it by name, scales its layout groups to the canvas size and reorders
 * siblings by GetIndex. GetUI activates a screen and, unless ads are removed, notifies the
 * optional IUIActionForDC hook; CloseUI closes it and always notifies the same hook. It also
 * reports whether a mouse or touch press falls outside the UI and converts world or pointer
 * positions into canvas world positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned only by the first Awake; later managers keep pointing at the first one.
    /// </summary>
    private static UIManager instance;
    public static UIManager Instance
    {
        get { return instance; }
    }
    [SerializeField] internal string[] loadStrings;

    /// <summary>
    /// Maps object name to screen. Entries are only ever added, so each screen is registered once.
    /// </summary>
    private Dictionary<string, AUIBase> loadedUI = new Dictionary<string, AUIBase>();
    IUIActionForDC actionFDC;
    /// <summary>
    /// Reference resolution, width by height, that the layout scaling divides by.
    /// </summary>
    [SerializeField] float standarWidth = 1080;
    [SerializeField] float standarHight = 1920;
    internal Canvas Canvas
    {
        // Looked up again on every access rather than cached.
        get { return GetComponent<Canvas>(); }
    }
    void Awake()
    {
        if (instance == null)
        {
            // Only the manager that becomes the singleton keeps itself and its canvas camera alive
            // across scene loads.
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(Canvas.worldCamera);
            instance = this;
        }
        // Registers and closes every prebuilt child so scenes start with those screens hidden. A
        // child without an AUIBase is only logged, and its CloseUI call does nothing because it
        // never enters the cache.
        for (int i = 0; i < transform.childCount; i++)
        {
            string name = transform.GetChild(i).gameObject.name;
            if (!loadedUI.ContainsKey(name))
            {
                LoadUI(name);
                CloseUI(name);
            }
        }
    }
    public void SetUIAction(IUIActionForDC arg)
    {
        actionFDC = arg;
    }

    /// <summary>
    /// Returns the cached screen if there is one. Otherwise it uses an existing child of that name,
    /// or else a new instance of Resources "UI/"+name parented here, and it returns null when
    /// neither exists. Siblings are re-sorted on every call, cached or not.
    /// </summary>
    AUIBase LoadUI(string name)
    {
        AUIBase uIBase = null;
        if (!loadedUI.ContainsKey(name))
        {
            if (transform.Find(name) == null)
            {
                uIBase = Resources.Load<AUIBase>("UI/" + name);
                if (uIBase != null)
                {
                    uIBase = Instantiate<AUIBase>(uIBase, transform);
                    // Renaming drops Unity's "(Clone)" suffix so the object name matches the cache
                    // key and later Find calls.
                    uIBase.name = name;
                }
            }
            else
            {
                uIBase = transform.Find(name).GetComponent<AUIBase>();
            }
            if (uIBase != null)
            {
                loadedUI.Add(name, uIBase);
                // Scaling sits behind the cache check so it runs once per screen; a second run
                // would scale the sizes again.
                OnLayoutGroupFit(uIBase);
            }
            else
            {
                Debug.Log("name" + name);
            }
        }
        else
        {
            uIBase = loadedUI[name];
        }
        SrotUI();
        return uIBase;
    }
    /// <summary>
    /// Orders screens by ascending GetIndex, so a higher index ends up later among siblings and
    /// draws on top.
    /// </summary>
    class SortUIMachine : IComparer<AUIBase>
    {
        public int Compare(AUIBase x, AUIBase y)
        {
            return x.GetIndex().CompareTo(y.GetIndex());
        }
    }

    /// <summary>
    /// Example: indexes 1000, 0 and 5 sort to 0, 5, 1000 and take sibling positions 0, 1, 2.
    /// List.Sort is not stable, so screens with equal indexes may swap places.
    /// </summary>
    void SrotUI()
    {
        List<AUIBase> allui = new List<AUIBase>(loadedUI.Values);
        allui.Sort(new SortUIMachine());
        for (int i = 0; i < allui.Count; i++)
        {
            var item = allui[i];
            item.transform.SetSiblingIndex(allui.IndexOf(item));
        }
    }
    /// <summary>
    /// The cast throws if the cached screen is not a T, and an unknown name throws when the null
    /// result is used.
    /// </summary>
    internal T GetUI<T>(string name) where T : AUIBase
    {
        var uiBase = (T)LoadUI(name);
        if (!uiBase.gameObject.activeInHierarchy)
        {
            uiBase.gameObject.SetActive(true);
        }
        if (actionFDC != null)
        {
            // The hook hears about opens only while ads are not removed, but CloseUI notifies it
            // regardless.
            if (!PlayerInfo.Instance().RemoveAd)
            {
                actionFDC.OpenUI(name);
            }
        }
        return uiBase;
    }

    /// <summary>
    /// Same flow as the generic overload, without the cast.
    /// </summary>
    internal AUIBase GetUI(string name)
    {
        var uiBase = LoadUI(name);
        if (!uiBase.gameObject.activeInHierarchy)
        {
            uiBase.gameObject.SetActive(true);
        }
        if (actionFDC != null)
        {
            if (!PlayerInfo.Instance().RemoveAd)
            {
                actionFDC.OpenUI(name);
            }
        }
        return uiBase;
    }

    /// <summary>
    /// Returns false for names that were never loaded, even if such a prefab exists.
    /// </summary>
    internal bool IsOpend(string name)
    {
        if (loadedUI.ContainsKey(name))
        {
            return loadedUI[name].gameObject.activeInHierarchy;
        }
        return false;
    }
    /// <summary>
    /// Only cached screens are affected. The closing itself is left to the screen's own Close.
    /// </summary>
    internal void CloseUI(string name)
    {
        if (loadedUI.ContainsKey(name))
        {
            loadedUI[name].GetComponent<AUIBase>().Close();
            if (actionFDC != null)
            {
                actionFDC.CloseUI(name);
            }
        }
    }

    /// <summary>
    /// True if the mouse pointer or any current touch is over an EventSystem object. The loop stops
    /// at the first touch that is.
    /// </summary>
    internal bool TouchUI()
    {
        bool mouse = EventSystem.current.IsPointerOverGameObject();
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
            {
                mouse = true;
                break;
            }
        }
        return mouse;
    }
    /// <summary>
    /// Closes every cached screen and notifies the hook for each one, whether it was open or not.
    /// </summary>
    internal void CloseAllUI()
    {
        foreach (var ui in loadedUI.Keys)
        {
            CloseUI(ui);
        }
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, this reads as: mouse pressed this frame, or
    /// touches exist and the first touch began. Only the first touch's phase is checked here, even
    /// though TouchUI tests every touch.
    /// </summary>
    internal bool IsTouchDownOutUI()
    {
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if (!TouchUI())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Covers a held press: the mouse button is down, or the first touch moved or stayed still.
    /// </summary>
    internal bool IsTouchOutUI()
    {
        if (Input.GetMouseButton(0) || Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary))
        {
            if (!TouchUI())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Covers the release frame: mouse up, or the first touch ended or was cancelled.
    /// </summary>
    internal bool IsTouchUpOutUI()
    {

        if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled))
        {
            if (!TouchUI())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Includes inactive children. Grids get their cell size and spacing scaled, while horizontal
    /// or vertical groups get each direct child's size scaled.
    /// </summary>
    private void OnLayoutGroupFit(AUIBase aUI)
    {
        if (aUI.GetComponentsInChildren<LayoutGroup>(true) == null)
        {
            return;
        }
        if (aUI.GetComponentsInChildren<LayoutGroup>(true).Length == 0)
        {
            return;
        }
        foreach (var group in aUI.GetComponentsInChildren<LayoutGroup>(true))
        {
            if (group is GridLayoutGroup)
            {
                OnFit((GridLayoutGroup)group);
            }
            if (group is HorizontalOrVerticalLayoutGroup)
            {
                OnFit((HorizontalOrVerticalLayoutGroup)group);
            }
        }
    }

    private void OnFit(GridLayoutGroup gridLayoutGroup)
    {
        Vector2 size = ((RectTransform)Canvas.transform).sizeDelta;
        Vector2 cellSize = gridLayoutGroup.cellSize;
        Vector2 spacing = gridLayoutGroup.spacing;

        // Example: a 540x960 canvas against 1080x1920 halves a 200x100 cell to 100x50 and a 20x20
        // spacing to 10x10.
        gridLayoutGroup.cellSize = new Vector2(cellSize.x * size.x / standarWidth, cellSize.y * size.y / standarHight);
        gridLayoutGroup.spacing = new Vector2(spacing.x * size.x / standarWidth, spacing.y * size.y / standarHight);
    }

    private void OnFit(HorizontalOrVerticalLayoutGroup horizontalOrVerticalLayoutGroup)
    {
        Vector2 size = ((RectTransform)Canvas.transform).sizeDelta;
        // Iterates direct children only, casting each one to RectTransform.
        foreach (RectTransform child in horizontalOrVerticalLayoutGroup.transform)
        {
            child.sizeDelta = new Vector2(child.sizeDelta.x * size.x / standarWidth, child.sizeDelta.y * size.y / standarHight);
        }
    }

    /// <summary>
    /// Viewport coordinates run from 0 to 1, starting at the bottom-left. Subtracting half the
    /// canvas size recentres them, and each axis is then clamped so off-screen objects stick to the
    /// canvas edge. Example: on a 1080x1920 canvas, viewport (0.75, 1.2) gives (270, 1344), and y
    /// clamps to 960.
    /// </summary>
    public Vector3 ObjectWorldPosToUIWorldPos(Vector3 worldPoint, Camera camera)
    {
        Vector2 size = ((RectTransform)Canvas.transform).sizeDelta;
        //将物体的世界坐标转为屏幕坐标
        Vector3 mainCameraPos = camera.WorldToViewportPoint(worldPoint);

        //屏幕坐标转为UI坐标
        Vector3 UIPos = new Vector3(mainCameraPos.x * size.x - size.x * 0.5f, mainCameraPos.y * size.y - size.y * 0.5f, 0);

        //处理回传结果
        if (UIPos.x > size.x / 2)
        {
            UIPos.x = size.x / 2;
        }
        else if (UIPos.x < -size.x / 2)
        {
            UIPos.x = -size.x / 2;
        }

        if (UIPos.y > size.y / 2)
        {
            UIPos.y = size.y / 2;
        }
        else if (UIPos.y < -size.y / 2)
        {
            UIPos.y = -size.y / 2;
        }
        // Converts from canvas-local space to world space so the result can be assigned to a
        // transform's position.
        return Canvas.transform.TransformPoint(UIPos);

    }

    /// <summary>
    /// Treats the pointer as pixels measured in canvas units and applies no clamping. Example:
    /// pointer (540, 960) on a 1080x1920 canvas becomes local (0, 0), the canvas centre.
    /// </summary>
    public Vector3 PointerPosToUIWorldPos(Vector3 pointer)
    {
        Vector2 size = ((RectTransform)Canvas.transform).sizeDelta;
        //屏幕坐标转为UI坐标
        Vector3 UIPos = new Vector3(pointer.x - size.x * 0.5f, pointer.y - size.y * 0.5f, 0);

        return Canvas.transform.TransformPoint(UIPos);
    }

    /// <summary>
    /// With no hook set, nothing happens and callBack is never called.
    /// </summary>
    internal void ButttonDown(string name, Action<bool> callBack)
    {
        if (actionFDC != null)
        {
            actionFDC.ClickEvent(name, callBack);
        }
    }

    /// <summary>
    /// Forwards the ad refresh to the hook only when one is set.
    /// </summary>
    internal void Update_AD()
    {
        if (actionFDC != null)
        {
            actionFDC.Update_AD();
        }
    }
}
