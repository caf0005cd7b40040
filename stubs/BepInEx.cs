// Stand-in for BepInEx, the mod loader: the attribute it looks for, the plugin base class and its logger.
using System;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin(string GUID, string Name, string Version) : Attribute
	{
		public string GUID { get; } = GUID;
		public string Name { get; } = Name;
		public string Version { get; } = Version;
	}

	public class BaseUnityPlugin : MonoBehaviour
	{
		protected Logging.ManualLogSource Logger { get; } = new Logging.ManualLogSource();
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource { }
}
