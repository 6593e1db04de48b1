// Stand-in for Unity Standard Assets' LookatTarget camera rig: each LateUpdate it turns its
// transform to look at its target (the object tagged "Player" when none is set, as the rig's
// auto-target does).
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class LookatTarget : MonoBehaviour
    {
        public Transform target;

        void LateUpdate()
        {
            if (target == null)
            {
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                if (player == null) return;
                target = player.transform;
            }
            transform.LookAt(target);
        }
    }
}
