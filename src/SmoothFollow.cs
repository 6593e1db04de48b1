using UnityEngine;

/// <summary>
/// The main camera's follow: each LateUpdate it stands distance behind target (along the yaw it
/// turns toward the target's, by rotationDamping) and height above it (reached by heightDamping),
/// looking at it; distance and height 0 put the camera on the target, looking its way.
/// LerpDistance is the distance the camera eases to: TargetDistance, the distance it has got to,
/// moves toward it, and every change of TargetDistance is copied to distance. So a caller eases the
/// camera with LerpDistance, jumps it by setting both, or sets distance itself, which then stays
/// until the eased distance moves again. Free leaves the camera where a script puts it; ball keeps
/// the current yaw, as a rolling ball's rotation means nothing. After placing the camera it lets
/// ProtectFromWall, on the same camera, pull it in front of any wall.
/// </summary>
[RequireComponent(typeof(ProtectFromWall))]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 2f;
    public float height = 0.6f;
    public float rotationDamping = 3f;
    public float heightDamping = 2f;
    /// <summary>How fast TargetDistance eases toward LerpDistance.</summary>
    public float distanceDamping = 2f;
    public float LerpDistance = 2f;
    public float TargetDistance = 2f;
    public bool ball;
    public bool Free;
    [HideInInspector]
    public ProtectFromWall protectFromWall;
    /// <summary>The camera's yaw, read by CameraHitCheck.</summary>
    [HideInInspector]
    public float RotationY;

    float currentHeight;
    /// <summary>The value of TargetDistance that distance last took.</summary>
    float followedDistance;

    void Awake()
    {
        protectFromWall = GetComponent<ProtectFromWall>();
        followedDistance = distance;
        RotationY = transform.eulerAngles.y;
        currentHeight = transform.position.y;
    }

    void LateUpdate()
    {
        if (!target || Free)
            return;

        TargetDistance = Mathf.Lerp(TargetDistance, LerpDistance, distanceDamping * Time.deltaTime);
        if (Mathf.Abs(TargetDistance - LerpDistance) < 0.01f)
            TargetDistance = LerpDistance;
        if (TargetDistance != followedDistance)
            distance = followedDistance = TargetDistance;

        if (!ball)
            RotationY = Mathf.LerpAngle(RotationY, target.eulerAngles.y, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, target.position.y + height, heightDamping * Time.deltaTime);

        Vector3 position = target.position - Quaternion.Euler(0, RotationY, 0) * Vector3.forward * distance;
        position.y = currentHeight;
        transform.position = position;
        if (distance > 0)
            transform.LookAt(target);
        else
            transform.rotation = target.rotation;

        if (protectFromWall.enabled)
            protectFromWall.Protect(target);
    }
}
