using System;
using System.IO;
using System.Reflection;
using BepInEx;
using UnityEngine;

BaseUnityPlugin plugin = Scene.LoadPlugin(Assembly.Load("HalfLife_PlayerBody"));
BepInPlugin info = plugin.GetType().GetCustomAttribute<BepInPlugin>();
Console.WriteLine($"J1 loaded {info.Name} {info.Version} ({info.GUID})");
foreach (string path in OtherLoader.OtherLoader.BundlePaths)
{
	Console.WriteLine($"J1 bundle for OtherLoader: {path} ({(File.Exists(path) ? "present" : "missing")})");
}

var scene = new Scene();
scene.Start();
for (int f = 0; f < 4; f++)
{
	// The player moves the controllers, takes the gun and the magazine, swaps them, lets go, and turns each Rot.
	scene.LeftController.position = new Vector3(-0.3f, 1.2f, 0.3f + 0.1f * f);
	scene.RightController.position = new Vector3(0.3f, 1.2f, 0.3f + 0.1f * f);
	scene.LeftController.rotation = scene.RightController.rotation = Quaternion.Euler(new Vector3(0f, 10f * f, 0f));
	scene.LeftHand.CurrentInteractable = f == 1 ? scene.Gun : f == 2 ? scene.Magazine : null;
	scene.RightHand.CurrentInteractable = f == 1 ? scene.Magazine : f == 2 ? scene.Gun : null;
	scene.TiltRot.transform.rotation = Quaternion.Euler(new Vector3(30f * f, 0f, 0f));
	scene.YawRot.transform.rotation = Quaternion.Euler(new Vector3(0f, new[] { 0f, 20f, -20f, 5f }[f], 0f));
	scene.Frame(1f / 90f);
	Console.WriteLine($"frame {f}");
	Console.WriteLine($"  J2 left hand {Pose(scene.LeftTarget)}; right hand {Pose(scene.RightTarget)}");
	Console.WriteLine($"  J3 tilt {scene.TiltRot.transform.localEulerAngles.x:F0}: Comp {Shown(scene.Comp)}, Comp2 {Shown(scene.Comp2)}");
	Console.WriteLine($"  J4 turn {scene.YawRot.transform.localEulerAngles.y:F0}: Comp {Shown(scene.YawComp)}");
}

static string Pose(Transform target)
{
	Animator hand = target.GetComponentInChildren<Animator>();
	return $"at {target.position} turned {target.rotation.eulerAngles} Gun={hand.GetBool("Gun")} Mag={hand.GetBool("Mag")}";
}

static string Shown(GameObject part) => part.activeSelf ? "shown" : "hidden";
