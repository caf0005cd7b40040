/*
 * Each frame, shows Comp only while Rot's local Y angle is within 10 degrees of zero, that is,
 * reads 0 to 10 or 350 to 360.
 */
using UnityEngine;
namespace PrineRen
{
    public partial class controll_component : MonoBehaviour
    {
        private void Start()
        {
        }
        private void Update()
        {
            if(Rot.transform.localEulerAngles.y > 10f && Rot.transform.localEulerAngles.y < 350f)
            {
                Comp.SetActive(false);
                return;
            }
            Comp.SetActive(true);
        }
        public GameObject Rot;
        public GameObject Comp;
    }
}
