using UnityEngine;

/// <summary>
/// The mini-map. Under it sit the InnerMap (the visible window) and, inside that, the MarkerGroup
/// (the map picture with its markers, its centre being the world point worldOffset, mapScale map
/// units to a world unit) and the MapArrow. Each LateUpdate the group scrolls so that
/// playerTransform's place is at the window's centre, as far as the picture reaches: near its
/// edge it stops and the arrow leaves the centre for the player's place, kept inside the window's
/// radius. The arrow turns with playerTransform's heading. Initialize, or setting playerTransform,
/// picks what it follows. Instance is the scene's mini-map, null in a scene without one.
/// </summary>
public class MapCanvasController : MonoBehaviour
{
    static MapCanvasController instance;
    public static MapCanvasController Instance { get { return instance; } }

    public Transform playerTransform;
    public Vector3 worldOffset;
    public float mapScale = 1f;

    InnerMap innerMap;
    MapArrow mapArrow;
    MarkerGroup markerGroup;

    void Awake()
    {
        instance = this;
        innerMap = GetComponentInChildren<InnerMap>(true);
        mapArrow = GetComponentInChildren<MapArrow>(true);
        markerGroup = GetComponentInChildren<MarkerGroup>(true);
    }

    public void Initialize(Transform player)
    {
        playerTransform = player;
        UpdateMap();
    }

    void LateUpdate()
    {
        if (playerTransform)
            UpdateMap();
    }

    void UpdateMap()
    {
        Vector3 fromCentre = playerTransform.position - worldOffset;
        Vector2 onMap = new Vector2(fromCentre.x, fromCentre.z) * mapScale;

        // The picture scrolls until its edge meets the window's rim.
        float radius = innerMap.getMapRadius();
        Vector2 limit = Vector2.Max(markerGroup.MarkerGroupRect.sizeDelta / 2 - Vector2.one * radius, Vector2.zero);
        Vector2 scroll = new Vector2(Mathf.Clamp(onMap.x, -limit.x, limit.x), Mathf.Clamp(onMap.y, -limit.y, limit.y));
        markerGroup.MarkerGroupRect.anchoredPosition = -scroll;

        mapArrow.ArrowRect.anchoredPosition = Vector2.ClampMagnitude(onMap - scroll, radius);
        // The map's up is world forward, so the arrow turns the other way round the screen's z.
        mapArrow.rotate(innerMap.InnerMapRect.rotation * Quaternion.Euler(0, 0, -playerTransform.eulerAngles.y));
    }
}
