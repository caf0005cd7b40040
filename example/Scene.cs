using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx;
using FistVR;
using PrineRen;
using UnityEngine;

/// <summary>The host's part: what BepInEx, the bundle's prefab and Unity would do.</summary>
public class Scene : IDisposable
{
	public readonly List<GameObject> Objects = new List<GameObject>();
	public readonly FVRViveHand LeftHand, RightHand;
	public readonly Transform LeftTarget, RightTarget;
	public readonly FVRInteractiveObject Gun, Magazine;
	public readonly GameObject TiltRot, Comp, Comp2, YawRot, YawComp;

	/// <summary>As BepInEx: adds the type marked [BepInPlugin] to a GameObject and sends Awake.</summary>
	public static BaseUnityPlugin LoadPlugin(Assembly assembly)
	{
		Type type = assembly.GetTypes().First(t => t.GetCustomAttribute<BepInPlugin>() != null);
		var manager = new GameObject("BepInEx_Manager");
		var plugin = (BaseUnityPlugin)manager.AddComponent(type);
		manager.SendMessage("Awake");
		return plugin;
	}

	/// <summary>As the bundle's prefab: the player, its body and the parts they use.</summary>
	public Scene()
	{
		Transform player = Make<FVRPlayerBody>("Player").transform;
		LeftHand = Make<FVRViveHand>("Controller (left)", player);
		RightHand = Make<FVRViveHand>("Controller (right)", player);
		GM.CurrentMovementManager = Make<FVRMovementManager>("MovementManager");
		GM.CurrentMovementManager.LeftHand = LeftHand.transform;
		GM.CurrentMovementManager.RightHand = RightHand.transform;
		HandFollowing hands = Make<HandFollowing>("Body");
		hands._ZuoShouWeiZhi = LeftTarget = HandTarget("LeftHandTarget", hands.transform);
		hands._YouShouWeiZhi = RightTarget = HandTarget("RightHandTarget", hands.transform);
		hands.handAnimaControName_Gun = "Gun";
		hands.handAnimaControName_Mag = "Mag";
		Gun = Make<FVRInteractiveObject>("Gun");
		Gun.transform.position = new Vector3(-0.3f, 1.1f, 0.5f);
		Gun.PoseOverride_Touch = Make<Transform>("GunGrip", Gun.transform);
		Gun.PoseOverride_Touch.position = new Vector3(-0.3f, 1.05f, 0.45f);
		Gun.PoseOverride_Touch.rotation = Quaternion.Euler(new Vector3(20f, 0f, 0f));
		Magazine = Make<FVRInteractiveObject>("Magazine");
		Magazine.transform.position = new Vector3(0.3f, 1.1f, 0.5f);
		control_component tilt = Make<control_component>("TiltSwitch");
		tilt.Rot = TiltRot = Make<Transform>("TiltRot").gameObject;
		tilt.Comp = Comp = Make<Transform>("Comp").gameObject;
		tilt.Comp2 = Comp2 = Make<Transform>("Comp2").gameObject;
		controll_component yaw = Make<controll_component>("YawSwitch");
		yaw.Rot = YawRot = Make<Transform>("YawRot").gameObject;
		yaw.Comp = YawComp = Make<Transform>("YawComp").gameObject;
	}

	public Transform LeftController => LeftHand.transform;
	public Transform RightController => RightHand.transform;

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
		Objects.Add(gameObject);
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}

	/// <summary>As Unity: Start once, before the first frame.</summary>
	public void Start() => Objects.ForEach(o => o.SendMessage("Start"));

	/// <summary>As Unity: one frame of dt seconds.</summary>
	public void Frame(float dt)
	{
		Time.deltaTime = dt;
		Objects.ForEach(o => o.SendMessage("Update"));
	}

	public void Dispose() => Objects.ForEach(UnityEngine.Object.Destroy);
}
