// Stand-in for BepInEx, the mod loader: the attribute it looks for, the plugin base class and its logger.
using System;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public BepInPlugin(string GUID, string Name, string Version)
		{
			this.GUID = GUID;
			this.Name = Name;
			this.Version = Version;
		}

		public string GUID { get; }
		public string Name { get; }
		public string Version { get; }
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
