/*
 * Places a rig bone on a tracked VR transform. The position is the offset point in the target's
 * local space, and the rotation is the tracked rotation followed by a fixed Euler offset. Map runs
 * only when called, and VRRIG calls it each frame.
 */
using UnityEngine;
namespace VelviRix
{
	[ExecuteInEditMode]
	public partial class VRMAP : MonoBehaviour
	{
		public void Map()
		{
			this.rigTarget.position = this.vrTarget.TransformPoint(this.trackingPositionOffset);
			this.rigTarget.rotation = this.vrTarget.rotation * Quaternion.Euler(this.trackingRotationOffset);
		}
		private void Start()
		{
		}
		private void Update()
		{
		}
		public Transform vrTarget;
		public Transform rigTarget;
		public Vector3 trackingPositionOffset;
		public Vector3 trackingRotationOffset;
	}
}
