using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using UnityEngine;

/// <summary>The host's part: what BepInEx, the bundle's prefab and Unity would do.</summary>
public class Scene
{
    /// <summary>As BepInEx: adds the type marked [BepInPlugin] to a GameObject and sends Awake.</summary>
    public static BaseUnityPlugin LoadPlugin(Assembly assembly)
    {
        Type type = assembly.GetTypes().First(t => t.GetCustomAttribute<BepInPlugin>() != null);
        var manager = new GameObject("BepInEx_Manager");
        var plugin = (BaseUnityPlugin)manager.AddComponent(type);
        manager.SendMessage("Awake");
        return plugin;
    }
}
