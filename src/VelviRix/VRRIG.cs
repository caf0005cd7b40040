/*
 * Keeps the body at the head offset captured at Start, turns it to face the head's up vector
 * flattened to horizontal, then maps the head.
 */
using UnityEngine;
namespace VelviRix
{
	[ExecuteInEditMode]
	public partial class VRRIG : MonoBehaviour
	{
		private void Start()
		{
			this.headBodyOffset = base.transform.position - this.headConstraint.position;
		}
		private void Update()
		{
			base.transform.position = this.headConstraint.position + this.headBodyOffset;
			base.transform.forward = Vector3.ProjectOnPlane(this.headConstraint.up, Vector3.up).normalized;
			this.head.Map();
		}
		public VRMAP head;
		public Transform headConstraint;
		private Vector3 headBodyOffset;
	}
}
