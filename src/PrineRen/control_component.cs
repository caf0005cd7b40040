/*
 * Each frame, swaps between two objects by Rot's local X angle: Comp2 shows at 45 degrees or more,
 * and Comp shows otherwise.
 */
using FistVR;
using UnityEngine;
namespace PrineRen
{
    public partial class control_component : MonoBehaviour
    {
        private void Start()
        {
        }
        private void Update()
        {
            // Euler angles read 0 to 360, so a tilt of -10 degrees reads 350 and also shows Comp2.
            if(Rot.transform.localEulerAngles.x >= 45f)
            {
                Comp.SetActive(false);
                Comp2.SetActive(true);
            }
            else
            {
                Comp.SetActive(true);
                Comp2.SetActive(false);
            }
        }
        public GameObject Rot;
        public GameObject Comp;
        public GameObject Comp2;
    }
}
