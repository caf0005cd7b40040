// Stand-in for the game's FistVR classes that the plug-in reads: plain holders that the host fills.
using UnityEngine;

namespace FistVR
{
	public class FVRPlayerBody : MonoBehaviour { }

	public class FVRInteractiveObject : MonoBehaviour
	{
		public Transform PoseOverride_Touch;
	}

	public class FVRViveHand : MonoBehaviour
	{
		public FVRInteractiveObject CurrentInteractable;
	}

	public class FVRMovementManager : MonoBehaviour
	{
		public Transform LeftHand, RightHand;
	}

	public class GM : MonoBehaviour
	{
		public static FVRMovementManager CurrentMovementManager;
	}
}
