/*
 * Registers a BepInEx plugin. When Unity calls Awake, it stores the plugin logger, applies every
 * Harmony patch in this assembly and registers the assembly's folder with OtherLoader for direct
 * asset loading.
 */
using System.IO;
using System.Reflection;
using BepInEx;
using FistVR;
using HarmonyLib;
using OtherLoader;
using UnityEngine;
namespace DalbeTia.HalfLife_PlayerBody
{
    [BepInPlugin("DalbeTia.HalfLife_PlayerBody", "HalfLife_PlayerBody", "1.0.0")]
    public partial class HalfLife_PlayerBodyPlugin : BaseUnityPlugin
    {
        static HalfLife_PlayerBodyPlugin()
        {
            // Runs once, before Awake, so BasePath is ready when LoadAssets passes it to
            // OtherLoader.
            BasePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        private void Awake()
        {
            Logger = base.Logger;
            LoadAssets();
        }
        private void LoadAssets()
        {
            Harmony.CreateAndPatchAll(Assembly.GetExecutingAssembly(), "DalbeTia.HalfLife_PlayerBody");
            OtherLoader.OtherLoader.RegisterDirectLoad(BasePath, "DalbeTia.HalfLife_PlayerBody", "", "", "hlpb", "");
        }
        internal static string BasePath;
        internal static new BepInEx.Logging.ManualLogSource Logger;
    }
}
