// Stands in for Cinemachine's CinemachineCamera: it only follows a target in x and y, with no damping.
using UnityEngine;

namespace Unity.Cinemachine
{
    public class CinemachineCamera : MonoBehaviour
    {
        public Transform Follow;

        private void LateUpdate()
        {
            if (Follow == null || Follow.IsDestroyed)
                return;

            Vector3 target = Follow.position;
            transform.position = new Vector3(target.x, target.y, transform.position.z);
        }
    }
}
