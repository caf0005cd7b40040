// Stand-in for HarmonyX's Harmony.CreateAndPatchAll (HarmonyX ships with BepInEx and is not served):
// it hands on to Lib.Harmony, which has no such method.
extern alias LibHarmony;
using System.Reflection;

namespace HarmonyLib
{
	public class Harmony
	{
		public static void CreateAndPatchAll(Assembly assembly, string harmonyInstanceId)
		{
			new LibHarmony::HarmonyLib.Harmony(harmonyInstanceId).PatchAll(assembly);
		}
	}
}
