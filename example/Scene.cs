/*
 * Plays the host's part around the plug-in by building the objects a game scene would give it and
 * driving them like Unity. Every object made through Make goes into one list. Start and Frame send
 * their messages to the objects in that list in creation order, and Dispose destroys them. The
 * public fields expose the inputs that callers move (controllers, headset, switches, ground) and
 * the outputs they read (hand targets, body animator, head target, NPC). The plug-in's own manager
 * object from LoadPlugin is not in the list, so it gets neither Start nor Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx;
using FistVR;
using PrineRen;
using UnityEngine;
using UnityEngine.AI;
using VelviRix;

/// <summary>The host's part: what BepInEx, the bundle's prefab and Unity would do.</summary>
public class Scene : IDisposable
{
	private readonly List<GameObject> objects = new();
	public readonly FVRViveHand LeftHand, RightHand;
	public readonly Transform LeftController, RightController, LeftTarget, RightTarget;
	public readonly FVRInteractiveObject Gun, Magazine;
	public readonly GameObject TiltRot, Comp, Comp2, YawRot, YawComp;
	public readonly Animator BodyAnimator;
	public readonly Transform Headset, HeadTarget, HeadBone, Ground;
	public readonly NavMeshAgent Npc;
	public Vector3 LeftFootAnimated = new(-0.1f, 0.05f, 0f), RightFootAnimated = new(0.1f, 0.05f, 0f);

	/// <summary>As BepInEx: adds the type marked [BepInPlugin] to a GameObject and sends Awake.</summary>
	public static BaseUnityPlugin LoadPlugin(Assembly assembly)
	{
		// First throws if the assembly has no type marked [BepInPlugin].
		Type type = assembly.GetTypes().First(t => t.GetCustomAttribute<BepInPlugin>() != null);
		var manager = new GameObject("BepInEx_Manager");
		var plugin = (BaseUnityPlugin)manager.AddComponent(type);
		// Awake goes to each component on the new manager object, which here is only the plug-in.
		manager.SendMessage("Awake");
		return plugin;
	}

	/// <summary>As the bundle's prefab: the player, its body and the parts they use.</summary>
	public Scene()
	{
		Transform player = Make<FVRPlayerBody>("Player").transform;
		LeftHand = Make<FVRViveHand>("Controller (left)", player);
		RightHand = Make<FVRViveHand>("Controller (right)", player);
		// The movement manager is reached through the static GM field, and its hand fields are the
		// controllers' transforms.
		GM.CurrentMovementManager = Make<FVRMovementManager>("MovementManager");
		GM.CurrentMovementManager.LeftHand = LeftController = LeftHand.transform;
		GM.CurrentMovementManager.RightHand = RightController = RightHand.transform;
		HandFollowing hands = Make<HandFollowing>("Body");
		// Each hand target carries a child Animator made by HandTarget, and the Gun and Mag bools
		// are later read from it through GetComponentInChildren.
		hands._ZuoShouWeiZhi = LeftTarget = HandTarget("LeftHandTarget", hands.transform);
		hands._YouShouWeiZhi = RightTarget = HandTarget("RightHandTarget", hands.transform);
		hands.handAnimaControName_Gun = "Gun";
		hands.handAnimaControName_Mag = "Mag";
		Gun = Make<FVRInteractiveObject>("Gun");
		Gun.PoseOverride_Touch = Make<Transform>("GunGrip", Gun.transform);
		Gun.PoseOverride_Touch.position = new(-0.3f, 1.05f, 0.45f);
		Gun.PoseOverride_Touch.rotation = Quaternion.Euler(new(20f, 0f, 0f));
		Magazine = Make<FVRInteractiveObject>("Magazine");
		Magazine.transform.position = new(0.3f, 1.1f, 0.5f);
		control_component tilt = Make<control_component>("TiltSwitch");
		tilt.Rot = TiltRot = Make<Transform>("TiltRot").gameObject;
		tilt.Comp = Comp = Make<Transform>("Comp").gameObject;
		tilt.Comp2 = Comp2 = Make<Transform>("Comp2").gameObject;
		controll_component yaw = Make<controll_component>("YawSwitch");
		yaw.Rot = YawRot = Make<Transform>("YawRot").gameObject;
		yaw.Comp = YawComp = Make<Transform>("YawComp").gameObject;
		// The animator, rig, animator controller and foot IK all sit on the body object beside
		// HandFollowing. This lets one SendMessage from Frame reach them all.
		BodyAnimator = hands.gameObject.AddComponent<Animator>();
		VRRIG rig = hands.gameObject.AddComponent<VRRIG>();
		hands.gameObject.AddComponent<VRanimatorcontroller>();
		FOOTIK feet = hands.gameObject.AddComponent<FOOTIK>();
		// The mask keeps only layer 8, which is the layer the ground is given below. Moving the
		// ground to another layer takes it out of the feet's raycasts.
		feet._layerMask = 1 << 8;
		feet.footOffset = new(0f, 0.1f, 0f);
		rig.head = Make<VRMAP>("HeadTarget", hands.transform);
		rig.head.vrTarget = Headset = Make<Transform>("Headset");
		rig.head.rigTarget = HeadTarget = rig.head.transform;
		rig.head.trackingPositionOffset = new(0f, -0.1f, -0.05f);
		rig.head.trackingRotationOffset = new(90f, 0f, 0f);
		Headset.position = new(0f, 1.7f, 0f);
		// Map runs once here, before the first SolveHead, so that the head target already has a
		// pose when it is copied onto the head bone.
		rig.head.Map();
		rig.headConstraint = HeadBone = Make<Transform>("HeadBone", hands.transform);
		SolveHead();
		BoxCollider ground = Make<BoxCollider>("Ground");
		ground.size = new(40f, 1f, 40f);
		ground.gameObject.layer = 8;
		Ground = ground.transform;
		// A box 1 unit tall centred at y -0.5 has its top face at y 0, and that face is where the
		// feet and the NPC's sampled points land.
		Ground.position = new(0f, -0.5f, 0f);
		Npc = Make<NavMeshAgent>("Npc");
		Npc.speed = 1f;
		Npc.stoppingDistance = 0.1f;
		RandomMovement wander = Npc.gameObject.AddComponent<RandomMovement>();
		wander.centrePoint = Make<Transform>("WanderCentre");
		wander.range = 4f;
	}

	private Transform HandTarget(string name, Transform body)
	{
		Transform target = Make<Transform>(name, body);
		Make<Animator>(name + "Model", target);
		return target;
	}

	private T Make<T>(string name, Transform parent = null) where T : Component
	{
		var gameObject = new GameObject(name);
		if (parent != null)
		{
			gameObject.transform.SetParent(parent);
		}
		objects.Add(gameObject);
		// Every new GameObject already has a Transform. Without the GetComponent check,
		// Make<Transform> would add a second one.
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}

	public void Start() => objects.ForEach(o => o.SendMessage("Start"));

	/// <summary>As Unity: one frame of dt seconds; then the animation and its IK pass.</summary>
	public void Frame(float dt)
	{
		Time.deltaTime = dt;
		// Update goes to the objects in the order they were made. The head bone is updated only
		// afterwards, so during Update the body still sees the previous frame's head pose.
		objects.ForEach(o => o.SendMessage("Update"));
		SolveHead();
		// The animated foot points are local to the body. They are turned into world points from
		// the body's pose after this frame's Update, and then OnAnimatorIK for layer 0 lets the
		// foot IK adjust them.
		BodyAnimator.SetIKPosition(AvatarIKGoal.LeftFoot, BodyAnimator.transform.TransformPoint(LeftFootAnimated));
		BodyAnimator.SetIKPosition(AvatarIKGoal.RightFoot, BodyAnimator.transform.TransformPoint(RightFootAnimated));
		BodyAnimator.gameObject.SendMessage("OnAnimatorIK", 0);
	}

	/// <summary>As the rig's head constraint: the head bone takes the head target's pose.</summary>
	private void SolveHead()
	{
		HeadBone.position = HeadTarget.position;
		HeadBone.rotation = HeadTarget.rotation;
	}

	/// <summary>
	/// Destroy takes each object off the live list, so raycasts, NavMesh sampling and
	/// FindObjectOfType no longer see it. The plug-in manager from LoadPlugin stays on the list.
	/// </summary>
	public void Dispose() => objects.ForEach(UnityEngine.Object.Destroy);
}
