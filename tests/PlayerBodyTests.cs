/*
 * Checks the plug-in's behaviour through the same Scene the example uses. Each test sets the
 * inputs on a freshly started scene, runs one or more frames, and compares what the plug-in wrote
 * to the hand targets, switch parts, NPC, body animator and head target against expected values.
 * Hand poses are compared exactly, while worked-out positions use a tolerance of 1e-4.
 */
using System;
using System.IO;
using DalbeTia.HalfLife_PlayerBody;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Unity's world (Time.deltaTime, the live objects) is one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerBodyTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own started scene, and
	/// Dispose takes that scene's objects off the live list again.
	/// </summary>
	private readonly Scene scene = new Scene();

	public PlayerBodyTests() => scene.Start();

	public void Dispose() => scene.Dispose();

	private static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-4f, $"{expected} != {actual}");

	/// <summary>
	/// Exact equality is used here because the hands are expected to copy a pose as it is, not
	/// compute a new one.
	/// </summary>
	private static void AssertHand(Transform target, Transform at, Transform turned, bool gun, bool mag)
	{
		Assert.Equal(at.position, target.position);
		Assert.Equal(turned.rotation, target.rotation);
		Assert.Equal(gun, target.GetComponentInChildren<Animator>().GetBool("Gun"));
		Assert.Equal(mag, target.GetComponentInChildren<Animator>().GetBool("Mag"));
	}

	[Fact]
	public void AwakeRegistersTheBundleBesideTheDllAndAppliesHarmony()
	{
		Scene.LoadPlugin(typeof(HalfLife_PlayerBodyPlugin).Assembly);
		string bundle = Path.Combine(Path.GetDirectoryName(typeof(HalfLife_PlayerBodyPlugin).Assembly.Location), "hlpb");
		Assert.Contains(bundle, OtherLoader.OtherLoader.BundlePaths);
		Assert.True(File.Exists(bundle));
		Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "0Harmony");
	}

	[Fact]
	public void HandsTakeTheHeldObjectsPoseOrTheControllers()
	{
		// The controllers get turns that differ from the grip's and from each other's. This lets
		// the magazine hand be shown to take the magazine's position but its controller's
		// rotation.
		scene.RightController.rotation = Quaternion.Euler(new(0f, 30f, 0f));
		scene.LeftController.rotation = Quaternion.Euler(new(0f, -30f, 0f));
		foreach (bool gunInLeft in new[] { true, false })
		{
			scene.LeftHand.CurrentInteractable = gunInLeft ? scene.Gun : scene.Magazine;
			scene.RightHand.CurrentInteractable = gunInLeft ? scene.Magazine : scene.Gun;
			scene.Frame(0.01f);
			AssertHand(gunInLeft ? scene.LeftTarget : scene.RightTarget, scene.Gun.PoseOverride_Touch, scene.Gun.PoseOverride_Touch, true, false);
			AssertHand(gunInLeft ? scene.RightTarget : scene.LeftTarget, scene.Magazine.transform, gunInLeft ? scene.RightController : scene.LeftController, false, true);
		}
		scene.LeftHand.CurrentInteractable = scene.RightHand.CurrentInteractable = null;
		scene.Frame(0.01f);
		AssertHand(scene.LeftTarget, scene.LeftController, scene.LeftController, false, false);
		AssertHand(scene.RightTarget, scene.RightController, scene.RightController, false, false);
	}

	[Fact]
	public void TiltShowsComp2From45Degrees()
	{
		// Tilts of 30 and 60 degrees fall on either side of the 45-degree threshold.
		foreach ((float x, bool tilted) in new[] { (30f, false), (60f, true) })
		{
			scene.TiltRot.transform.rotation = Quaternion.Euler(new(x, 0f, 0f));
			scene.Frame(0.01f);
			Assert.Equal(!tilted, scene.Comp.activeSelf);
			Assert.Equal(tilted, scene.Comp2.activeSelf);
		}
	}

	[Fact]
	public void TurnBeyond10DegreesEitherWayHidesComp()
	{
		foreach ((float y, bool shown) in new[] { (20f, false), (-5f, true), (-20f, false), (5f, true) })
		{
			scene.YawRot.transform.rotation = Quaternion.Euler(new(0f, y, 0f));
			scene.Frame(0.01f);
			Assert.Equal(shown, scene.YawComp.activeSelf);
		}
	}

	[Fact]
	public void NpcWandersToGroundPointsNearItsCentreOnceItIsThere()
	{
		NavMeshAgent npc = scene.Npc;
		int destinations = 0;
		for (int f = 0; f < 300; f++)
		{
			Vector3 last = npc.destination;
			scene.Frame(0.1f);
			if (!npc.destination.Equals(last))
			{
				destinations++;
				// A new goal may only come once the NPC is within stoppingDistance of the previous
				// one. The goal must also lie on the ground's top (y 0) and within 5 of the
				// origin, which is range 4 around the wander centre with some margin.
				Assert.True((npc.transform.position - last).magnitude <= npc.stoppingDistance && npc.destination.y == 0f && npc.destination.magnitude <= 5f);
			}
		}
		Assert.True(destinations > 2);
		Vector3 goal = npc.destination;
		// With the ground 50 below, sampling finds no point, so the NPC keeps its goal. The 15
		// seconds at speed 1 covers the at most 10 units between two points within 5 of the
		// origin.
		scene.Ground.position = new(0f, -50f, 0f);
		for (int f = 0; f < 150; f++)
		{
			scene.Frame(0.1f);
		}
		Assert.Equal(goal, npc.destination);
		Assert.Equal(0f, npc.remainingDistance);
	}

	[Fact]
	public void FeetStandOnGroundOfTheMasksLayersOnly()
	{
		Animator animator = scene.BodyAnimator;
		// z 30 is beyond the 40-wide ground's edge at 20, so the right foot's ray misses and its
		// weight stays 0. The left foot lands on the ground top at y 0 plus footOffset 0.1.
		scene.RightFootAnimated = new(0.1f, 0.05f, 30f);
		scene.Frame(0.1f);
		Near(new(-0.1f, 0.1f, 0f), animator.GetIKPosition(AvatarIKGoal.LeftFoot));
		Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.LeftFoot));
		Assert.Equal(1f, animator.GetIKRotationWeight(AvatarIKGoal.LeftFoot));
		Assert.Equal(0f, animator.GetIKPositionWeight(AvatarIKGoal.RightFoot));
		// Layer 9 falls outside the mask 1 << 8, so the ground is no longer hit.
		scene.Ground.gameObject.layer = 9;
		scene.Frame(0.1f);
		Assert.Equal(0f, animator.GetIKPositionWeight(AvatarIKGoal.LeftFoot));
	}

	[Fact]
	public void BodyFollowsTheHeadBoneAndTheHeadTargetTheHeadset()
	{
		// The head bone is set directly. Frame's SolveHead runs only after Update, so during
		// Update the body sees this pose.
		scene.HeadBone.position = new(1f, 1.5f, 2f);
		scene.HeadBone.rotation = Quaternion.Euler(new(60f, 90f, 0f));
		// The head offset (0, -0.1, -0.05), turned 90 degrees about y, becomes (-0.05, -0.1, 0).
		// Added to the headset at (1, 1.6, 2), this gives the expected head target at (0.95, 1.5,
		// 2).
		scene.Headset.position = new(1f, 1.6f, 2f);
		scene.Headset.rotation = Quaternion.Euler(new(0f, 90f, 0f));
		scene.Frame(0.1f);
		Near(new(1f, -0.1f, 2.05f), scene.BodyAnimator.transform.position);
		Near(new(1f, 0f, 0f), scene.BodyAnimator.transform.forward);
		Near(new(0.95f, 1.5f, 2f), scene.HeadTarget.position);
		Near(new(1f, 0f, 0f), scene.HeadTarget.up);
	}

	[Fact]
	public void WalkingForwardMovesAtFullD_YAndStandingStops()
	{
		Animator animator = scene.BodyAnimator;
		// A 0.5 step straight ahead within one frame should read as full forward movement. The
		// second frame has no motion, so it should read as standing.
		scene.Headset.position += new Vector3(0f, 0f, 0.5f);
		scene.Frame(0.1f);
		Assert.True(animator.GetBool("IsMoving"));
		Assert.Equal(1f, animator.GetFloat("D_Y"));
		Assert.Equal(0f, animator.GetFloat("D_X"), 4);
		scene.Frame(0.1f);
		Assert.False(animator.GetBool("IsMoving"));
		Assert.Equal(0f, animator.GetFloat("D_Y"));
	}
}
