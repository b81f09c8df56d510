// Stand-in for Standard Assets' LookatTarget camera: each frame it turns to face its target.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class LookatTarget : MonoBehaviour
    {
        public Transform target;

        public void SetTarget(Transform newTarget)
        {
            target = newTarget;
        }

        private void Update()
        {
            if (target) transform.LookAt(target);
        }
    }
}

namespace UnityStandardAssets.Vehicles.Car { }
