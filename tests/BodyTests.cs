using System;
using UnityEngine;
using Xunit;

/// <summary>The player body's jobs, run in frames as the example runs them.</summary>
public class BodyTests : IDisposable
{
	private readonly Scene scene = new Scene();

	public BodyTests() => scene.Start();

	public void Dispose() => scene.Dispose();

	private static void AssertHand(Transform target, Vector3 position, Quaternion rotation, bool gun, bool mag)
	{
		Assert.Equal(position, target.position);
		Assert.Equal(rotation, target.rotation);
		Assert.Equal(gun, target.GetComponentInChildren<Animator>().GetBool("Gun"));
		Assert.Equal(mag, target.GetComponentInChildren<Animator>().GetBool("Mag"));
	}

	[Fact]
	public void HandsTakeTheGunsGripTheMagazineWithTheControllersTurnOrTheController()
	{
		scene.LeftController.position = new Vector3(-1f, 1f, 0f);
		scene.RightController.rotation = Quaternion.Euler(new Vector3(0f, 30f, 0f));
		scene.LeftController.rotation = Quaternion.Euler(new Vector3(0f, -30f, 0f));
		foreach (bool gunInLeft in new[] { true, false })
		{
			scene.LeftHand.CurrentInteractable = gunInLeft ? scene.Gun : scene.Magazine;
			scene.RightHand.CurrentInteractable = gunInLeft ? scene.Magazine : scene.Gun;
			scene.Frame(0.01f);
			Transform grip = scene.Gun.PoseOverride_Touch, magController = gunInLeft ? scene.RightController : scene.LeftController;
			AssertHand(gunInLeft ? scene.LeftTarget : scene.RightTarget, grip.position, grip.rotation, true, false);
			AssertHand(gunInLeft ? scene.RightTarget : scene.LeftTarget, scene.Magazine.transform.position, magController.rotation, false, true);
		}
		scene.LeftHand.CurrentInteractable = scene.RightHand.CurrentInteractable = null;
		scene.Frame(0.01f);
		AssertHand(scene.LeftTarget, scene.LeftController.position, scene.LeftController.rotation, false, false);
		AssertHand(scene.RightTarget, scene.RightController.position, scene.RightController.rotation, false, false);
	}

	[Fact]
	public void TiltShowsComp2From45Degrees()
	{
		foreach ((float x, bool tilted) in new[] { (30f, false), (60f, true) })
		{
			scene.TiltRot.transform.rotation = Quaternion.Euler(new Vector3(x, 0f, 0f));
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
			scene.YawRot.transform.rotation = Quaternion.Euler(new Vector3(0f, y, 0f));
			scene.Frame(0.01f);
			Assert.Equal(shown, scene.YawComp.activeSelf);
		}
	}
}
