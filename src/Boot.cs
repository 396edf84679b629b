using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does what Unity's boot scene and player would. It creates the boot scene's objects in the order
/// their Awake needs them (a prefab in Resources/Boot where the object has inspector values, else a plain object
/// with the component), adds a level scene's objects (Resources/Scenes/&lt;name&gt;) when that scene loads, and
/// hands over to the frame loop, which reads commands from standard input.
/// </summary>
internal static class Boot
{
    static readonly string[] BootObjects =
    {
        "ApplicationMain", "UIManager", "LevelUtil", "EffectManager", "AndroidSDK", "PurchaseManager",
        "SoundManager", "UI_EffectManager", "MoviePlayer", "ProtogenesisSDK", "EventSystem", "CMD"
    };

    static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) => Add("Scenes/" + scene.name, null);
        foreach (string name in BootObjects)
        {
            Add("Boot/" + name, name);
        }
        Host.Run(Console.In);
    }

    static void Add(string prefab, string type)
    {
        GameObject template = Resources.Load<GameObject>(prefab);
        if (template != null)
        {
            UnityEngine.Object.Instantiate(template).name = template.name;
        }
        else if (type != null)
        {
            new GameObject(type).AddComponent(Type.GetType(type) ?? typeof(Host).Assembly.GetType("UnityEngine.EventSystems." + type));
        }
    }
}
