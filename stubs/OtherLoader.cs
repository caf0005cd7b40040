// Stand-in for OtherLoader, the plugin that loads other plugins' asset bundles: it keeps the path of
// each bundle it is given, for the host to load.
using System;
using System.Collections.Generic;
using System.IO;

namespace OtherLoader
{
	public static class OtherLoader
	{
		public static readonly List<string> BundlePaths = new();

		public static void RegisterDirectLoad(string folderPath, string guid, string dependancies, string loadFirst, string loadAny, string loadLast)
		{
			foreach (string name in string.Join(",", loadFirst, loadAny, loadLast).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				BundlePaths.Add(Path.Combine(folderPath, name));
			}
		}
	}
}
