/*
 * Drives locomotion animator parameters from head movement. Each frame, it measures the tracked
 * head's horizontal velocity, converts it into the body's local axes, and feeds the IsMoving bool
 * and the D_X and D_Y blend values. It needs a VRRIG on the same object, whose head supplies the
 * tracked target.
 */
using UnityEngine;
namespace VelviRix
{
    public partial class VRanimatorcontroller : MonoBehaviour
    {
        public VRanimatorcontroller()
        {
            this.speedTreshold = 0.1f;
            this.smoothing = 1f;
        }
        private void Start()
        {
            this.animator = base.GetComponent<Animator>();
            this.vrRig = base.GetComponent<VRRIG>();
            this.previouspos = this.vrRig.head.vrTarget.position;
        }
        private void Update()
        {
            Vector3 velocity = (this.vrRig.head.vrTarget.position - this.previouspos) / Time.deltaTime;
            // Vertical motion is dropped so crouching or standing up does not count as walking.
            velocity.y = 0f;
            Vector3 localVelocity = base.transform.InverseTransformDirection(velocity);
            this.previouspos = this.vrRig.head.vrTarget.position;
            float currentX = this.animator.GetFloat("D_X");
            float currentY = this.animator.GetFloat("D_Y");
            this.animator.SetBool("IsMoving", localVelocity.magnitude > this.speedTreshold);
            // Values are clamped to -1..1 and blended. A smoothing of 1 sets the value outright,
            // and 0.5 moves it halfway from the last value.
            this.animator.SetFloat("D_X", Mathf.Lerp(currentX, Mathf.Clamp(localVelocity.x, -1f, 1f), this.smoothing));
            this.animator.SetFloat("D_Y", Mathf.Lerp(currentY, Mathf.Clamp(localVelocity.z, -1f, 1f), this.smoothing));
        }
        public float speedTreshold;
        public float smoothing;
        private Animator animator;
        private VRRIG vrRig;
        private Vector3 previouspos;
    }
}
