/*
 * Plants an animated character's feet on the ground during Unity's IK pass. For each foot, it
 * casts a ray down from one unit above the animator's IK goal. On a hit, it pins the foot to the
 * hit point plus footOffset and turns it to face the body's forward direction along the surface.
 * On a miss, it sets the position weight to zero so the animation drives the foot.
 */
using UnityEngine;
namespace VelviRix
{
    public partial class FOOTIK : MonoBehaviour
    {
        /// <summary>
        /// All four IK weights default to full strength and can be lowered in the inspector.
        /// </summary>
        public FOOTIK()
        {
            this.rightFootPosWeight = 1f;
            this.rightFootRotWeight = 1f;
            this.leftFootPosWeight = 1f;
            this.leftFootRotWeight = 1f;
        }
        private void Start()
        {
            this._animator = base.GetComponent<Animator>();
        }
        /// <summary>
        /// Unity calls this only for animator layers with IK Pass enabled.
        /// </summary>
        private void OnAnimatorIK(int layerIndex)
        {
            Vector3 rightFootPosition = this._animator.GetIKPosition(global::UnityEngine.AvatarIKGoal.RightFoot);
            RaycastHit raycastHit;
            // Starting 1 unit above and casting 2 units covers from 1 above to 1 below the
            // animated foot. For example, a foot at y=0 finds ground between y=1 and y=-1, on
            // _layerMask layers only.
            if(Physics.Raycast(rightFootPosition + Vector3.up, Vector3.down, out raycastHit, 2f, this._layerMask))
            {
                this._animator.SetIKPositionWeight(global::UnityEngine.AvatarIKGoal.RightFoot, this.rightFootPosWeight);
                this._animator.SetIKPosition(global::UnityEngine.AvatarIKGoal.RightFoot, raycastHit.point + this.footOffset);
                // Projecting the body's forward direction onto the surface keeps the toe pointing
                // ahead while the sole's up direction follows the slope normal.
                Quaternion footRotation = Quaternion.LookRotation(Vector3.ProjectOnPlane(base.transform.forward, raycastHit.normal), raycastHit.normal);
                this._animator.SetIKRotationWeight(global::UnityEngine.AvatarIKGoal.RightFoot, this.rightFootRotWeight);
                this._animator.SetIKRotation(global::UnityEngine.AvatarIKGoal.RightFoot, footRotation);
            }
            else
            {
                // Only position weight is released on a miss; the rotation weight keeps its last
                // value.
                this._animator.SetIKPositionWeight(global::UnityEngine.AvatarIKGoal.RightFoot, 0f);
            }
            Vector3 leftFootPosition = this._animator.GetIKPosition(global::UnityEngine.AvatarIKGoal.LeftFoot);
            if(Physics.Raycast(leftFootPosition + Vector3.up, Vector3.down, out raycastHit, 2f, this._layerMask))
            {
                this._animator.SetIKPositionWeight(global::UnityEngine.AvatarIKGoal.LeftFoot, this.leftFootPosWeight);
                this._animator.SetIKPosition(global::UnityEngine.AvatarIKGoal.LeftFoot, raycastHit.point + this.footOffset);
                Quaternion footRotation = Quaternion.LookRotation(Vector3.ProjectOnPlane(base.transform.forward, raycastHit.normal), raycastHit.normal);
                this._animator.SetIKRotationWeight(global::UnityEngine.AvatarIKGoal.LeftFoot, this.leftFootRotWeight);
                this._animator.SetIKRotation(global::UnityEngine.AvatarIKGoal.LeftFoot, footRotation);
                return;
            }
            this._animator.SetIKPositionWeight(global::UnityEngine.AvatarIKGoal.LeftFoot, 0f);
        }
        private Animator _animator;
        public float rightFootPosWeight;
        public float rightFootRotWeight;
        public float leftFootPosWeight;
        public float leftFootRotWeight;
        public LayerMask _layerMask;
        public Vector3 footOffset;
    }
}
