// Stand-in for the Standard Assets AutoCam: not the camera rig, only the targets that the game sets.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Transform m_Target;
        public Rigidbody m_TargetRigidbody;
    }
}
