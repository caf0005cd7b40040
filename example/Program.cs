using System;
using System.IO;
using System.Reflection;
using BepInEx;

BaseUnityPlugin plugin = Scene.LoadPlugin(Assembly.Load("HalfLife_PlayerBody"));
BepInPlugin info = plugin.GetType().GetCustomAttribute<BepInPlugin>();
Console.WriteLine($"J1 loaded {info.Name} {info.Version} ({info.GUID})");
foreach (string path in OtherLoader.OtherLoader.BundlePaths)
{
    Console.WriteLine($"J1 bundle for OtherLoader: {path} ({(File.Exists(path) ? "present" : "missing")})");
}
