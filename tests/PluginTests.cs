using System;
using System.IO;
using DalbeTia.HalfLife_PlayerBody;
using Xunit;

// Unity's world (Time.deltaTime, the live objects) is one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
	[Fact]
	public void AwakeRegistersTheBundleBesideTheDllAndAppliesHarmony()
	{
		Scene.LoadPlugin(typeof(HalfLife_PlayerBodyPlugin).Assembly);

		string bundle = Path.Combine(Path.GetDirectoryName(typeof(HalfLife_PlayerBodyPlugin).Assembly.Location), "hlpb");
		Assert.Contains(bundle, OtherLoader.OtherLoader.BundlePaths);
		Assert.True(File.Exists(bundle));
		Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "0Harmony");
	}
}
