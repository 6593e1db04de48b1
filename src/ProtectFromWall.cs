using UnityEngine;

/// <summary>
/// Keeps the main camera in front of walls. SmoothFollow calls Protect once it has placed the
/// camera: a ray from the target toward the camera that meets a collider (triggers aside) pulls
/// the camera in to just short of it. With enableYaxis the camera comes in along the ray, height
/// and all; without it, only across the ground, so the shot keeps its height.
/// </summary>
public class ProtectFromWall : MonoBehaviour
{
    public bool enableYaxis = true;
    public LayerMask wallLayers = -1;
    /// <summary>How far in front of the wall the camera stops.</summary>
    public float wallOffset = 0.2f;

    public void Protect(Transform target)
    {
        Vector3 toCamera = transform.position - target.position;
        RaycastHit hit;
        if (Physics.Raycast(target.position, toCamera.normalized, out hit, toCamera.magnitude, wallLayers, QueryTriggerInteraction.Ignore))
        {
            Vector3 position = target.position + toCamera.normalized * Mathf.Max(hit.distance - wallOffset, 0);
            if (!enableYaxis)
                position.y = transform.position.y;
            transform.position = position;
        }
    }
}
