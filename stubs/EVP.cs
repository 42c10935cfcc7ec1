// Stand-in for the vehicle physics package (EVP): the vehicle and its follow camera, with the one
// setting the scripts change.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour { }

    public class VehicleCameraController : MonoBehaviour
    {
        public class SmoothFollowSettings
        {
            public bool followVelocity = true;
        }

        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
    }
}
