/*
 * Runs the HalfLife_PlayerBody plug-in outside the game and prints what it does. Scene.LoadPlugin
 * loads the assembly and sends Awake, and then the bundle paths the plug-in gave OtherLoader are
 * listed. A Scene then builds the player and props, sends Start once, and steps 300 frames of 0.1
 * seconds. For the first four frames the inputs change before each step, and the hands, switches,
 * body, head and feet are printed after it. Across all frames, a line is printed whenever the NPC
 * picks a new destination.
 */
using System;
using System.IO;
using System.Reflection;
using BepInEx;
using UnityEngine;

// BundlePaths is filled only when the plug-in registers with OtherLoader during the Awake that
// LoadPlugin sends, so loading must come before the loop below.
BaseUnityPlugin plugin = Scene.LoadPlugin(Assembly.Load("HalfLife_PlayerBody"));
BepInPlugin info = plugin.GetType().GetCustomAttribute<BepInPlugin>();
Console.WriteLine($"loaded {info.Name} {info.Version} ({info.GUID})");
foreach (string path in OtherLoader.OtherLoader.BundlePaths)
{
	Console.WriteLine($"bundle for OtherLoader: {path} ({(File.Exists(path) ? "present" : "missing")})");
}

var scene = new Scene();
scene.Start();
Animator animator = scene.BodyAnimator;
Transform body = animator.transform;
for (int f = 0; f < 300; f++)
{
	// The destination is saved before the frame so that the check after Frame can see whether the
	// NPC picked a new goal during it.
	Vector3 goal = scene.Npc.destination;
	if (f < 4)
	{
		// The player moves the controllers, takes, swaps and drops a gun and a magazine, turns each Rot, walks.
		scene.LeftController.position = new(-0.3f, 1.2f, 0.3f + 0.1f * f);
		scene.RightController.position = new(0.3f, 1.2f, 0.3f + 0.1f * f);
		scene.LeftController.rotation = scene.RightController.rotation = Quaternion.Euler(new(0f, 10f * f, 0f));
		// Frame 1 puts the gun in the left hand and the magazine in the right, and frame 2 swaps
		// them. Frames 0 and 3 leave both hands empty, so the hands follow the controllers.
		scene.LeftHand.CurrentInteractable = f == 1 ? scene.Gun : f == 2 ? scene.Magazine : null;
		scene.RightHand.CurrentInteractable = f == 1 ? scene.Magazine : f == 2 ? scene.Gun : null;
		// The tilt goes 0, 30, 60 and 90 degrees, so it crosses the 45 degrees from which the
		// tests expect Comp2 to show.
		scene.TiltRot.transform.rotation = Quaternion.Euler(new(30f * f, 0f, 0f));
		// Turns of 20 and -20 lie beyond the 10 degrees either way at which the tests expect
		// YawComp to hide, while 0 and 5 lie within it.
		scene.YawRot.transform.rotation = Quaternion.Euler(new(0f, new[] { 0f, 20f, -20f, 5f }[f], 0f));
		scene.Headset.rotation = Quaternion.Euler(new(0f, 10f * f, 0f));
		// The headset steps 0.15 along its own turning forward in frames 0 to 2 and stays put in
		// frame 3, which gives three walking frames and then a standing one.
		scene.Headset.position += scene.Headset.forward * (f < 3 ? 0.15f : 0f);
	}
	scene.Frame(0.1f);
	if (f < 4)
	{
		Console.WriteLine($"frame {f}: left hand {Pose(scene.LeftTarget)}; right hand {Pose(scene.RightTarget)}");
		Console.WriteLine($"  tilt {scene.TiltRot.transform.localEulerAngles.x:F0}: Comp {Shown(scene.Comp)}, Comp2 {Shown(scene.Comp2)}; turn {scene.YawRot.transform.localEulerAngles.y:F0}: Comp {Shown(scene.YawComp)}");
		Console.WriteLine($"  body at {body.position} facing {body.forward}; head target at {scene.HeadTarget.position} with up {scene.HeadTarget.up}");
		Console.WriteLine($"  IsMoving={animator.GetBool("IsMoving")} D_X={animator.GetFloat("D_X"):F2} D_Y={animator.GetFloat("D_Y"):F2}");
		foreach (AvatarIKGoal foot in Enum.GetValues<AvatarIKGoal>())
		{
			Console.WriteLine($"  {foot} at {animator.GetIKPosition(foot)} weight {animator.GetIKPositionWeight(foot)}");
		}
	}
	if (!scene.Npc.destination.Equals(goal))
	{
		Console.WriteLine($"frame {f}: NPC at {scene.Npc.transform.position} heads for {scene.Npc.destination}");
	}
}

static string Pose(Transform target)
{
	Animator hand = target.GetComponentInChildren<Animator>();
	return $"at {target.position} turned {target.rotation.eulerAngles} Gun={hand.GetBool("Gun")} Mag={hand.GetBool("Mag")}";
}

static string Shown(GameObject part) => part.activeSelf ? "shown" : "hidden";
