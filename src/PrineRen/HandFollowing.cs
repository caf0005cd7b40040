/*
 * Each frame, moves two hand-model transforms onto the player's left and right hands and sets two
 * animator bools to reflect what each hand holds. Start looks up the player body and its
 * controller hands once. HandFollow then handles each hand in one of three cases: an empty hand, a
 * held object with a touch pose override, or a held object without one.
 */
using System;
using FistVR;
using UnityEngine;
namespace PrineRen
{
    internal partial class HandFollowing : MonoBehaviour
    {
        private void Start()
        {
            // Takes the first FVRPlayerBody in the scene. Its controllers must be children named
            // exactly "Controller (left)" and "Controller (right)".
            this._player = FindObjectOfType<FVRPlayerBody>().gameObject;
            this.leftHand = this._player.transform.Find("Controller (left)").GetComponent<FVRViveHand>();
            this.rightHand = this._player.transform.Find("Controller (right)").GetComponent<FVRViveHand>();
        }
        private void Update()
        {
            this.HandFollow();
        }
        private void HandFollow()
        {
            // Every branch writes position, rotation and both bools, so no flag carries over from
            // the previous frame.
            if (this.leftHand.CurrentInteractable != null)
            {
                // The held object offers a touch pose, so the hand model snaps to that pose and
                // only the gun bool is set.
                if (this.leftHand.CurrentInteractable.GetComponent<FVRInteractiveObject>().PoseOverride_Touch != null)
                {
                    this._ZuoShouWeiZhi.position = this.leftHand.CurrentInteractable.GetComponent<FVRInteractiveObject>().PoseOverride_Touch.position;
                    this._ZuoShouWeiZhi.rotation = this.leftHand.CurrentInteractable.GetComponent<FVRInteractiveObject>().PoseOverride_Touch.rotation;
                    this._ZuoShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Mag, false);
                    this._ZuoShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Gun, true);
                }
                else
                {
                    // With no pose override, the model follows the object's position but keeps the
                    // real hand's rotation, and only the mag bool is set.
                    this._ZuoShouWeiZhi.position = this.leftHand.CurrentInteractable.gameObject.transform.position;
                    this._ZuoShouWeiZhi.rotation = GM.CurrentMovementManager.LeftHand.rotation;
                    this._ZuoShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Mag, true);
                    this._ZuoShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Gun, false);
                }
            }
            else
            {
                // For an empty hand, the model tracks the movement manager's hand transform and
                // both bools are cleared.
                this._ZuoShouWeiZhi.position = GM.CurrentMovementManager.LeftHand.position;
                this._ZuoShouWeiZhi.rotation = GM.CurrentMovementManager.LeftHand.rotation;
                this._ZuoShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Mag, false);
                this._ZuoShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Gun, false);
            }
            // The right hand runs the same three cases with the empty check first, giving the same
            // results as the left hand.
            if (this.rightHand.CurrentInteractable == null)
            {
                this._YouShouWeiZhi.position = GM.CurrentMovementManager.RightHand.position;
                this._YouShouWeiZhi.rotation = GM.CurrentMovementManager.RightHand.rotation;
                this._YouShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Mag, false);
                this._YouShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Gun, false);
            }
            else
            {
                if (this.rightHand.CurrentInteractable.GetComponent<FVRInteractiveObject>().PoseOverride_Touch != null)
                {
                    this._YouShouWeiZhi.position = this.rightHand.CurrentInteractable.gameObject.GetComponent<FVRInteractiveObject>().PoseOverride_Touch.position;
                    this._YouShouWeiZhi.rotation = this.rightHand.CurrentInteractable.gameObject.GetComponent<FVRInteractiveObject>().PoseOverride_Touch.rotation;
                    this._YouShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Mag, false);
                    this._YouShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Gun, true);
                }
                else
                {
                    this._YouShouWeiZhi.position = this.rightHand.CurrentInteractable.gameObject.transform.position;
                    this._YouShouWeiZhi.rotation = GM.CurrentMovementManager.RightHand.rotation;
                    this._YouShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Mag, true);
                    this._YouShouWeiZhi.GetComponentInChildren<Animator>().SetBool(this.handAnimaControName_Gun, false);
                }
            }
        }
        private GameObject _player;
        private FVRViveHand leftHand;
        private FVRViveHand rightHand;
        /// <summary>
        /// Each of these hand models needs an Animator on itself or on a child to receive the bool
        /// writes.
        /// </summary>
        public Transform _ZuoShouWeiZhi;
        public Transform _YouShouWeiZhi;
        /// <summary>
        /// These should name bool parameters in the hand animator's controller.
        /// </summary>
        public string handAnimaControName_Mag;
        public string handAnimaControName_Gun;
    }
}
