/*
 * Draws a pause-screen map by projecting world X and Z positions onto map coordinates. It places a
 * player marker and one icon per PauseMapMarker, and shifts the marker layer to follow the player.
 * Each enable first updates existing icons, then creates icons for any PauseMapMarker components
 * still in the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class PauseMapCanvas : MonoBehaviour
{

    [SerializeField]
    Vector2 Area;
    [SerializeField]
    Vector3 Offset;
    [SerializeField]
    Vector2 MapTextureSize;
    [SerializeField]
    Image PlayermMarker;
    [SerializeField]
    Transform MarkersParent;
    [SerializeField]
    GameObject MarkerPrefab;

    /// <summary>
    /// Static and assigned outside this class; UpdateMap logs an error while it is unset.
    /// </summary>
    public static Transform Player;

    /// <summary>
    /// Parallel lists: mapMarkers[i] is the icon for mapObjects[i].
    /// </summary>
    List <Transform> mapObjects;
    List <Transform> mapMarkers;

    void Awake()
    {
        mapObjects = new List<Transform>();
        mapMarkers = new List<Transform>();
    }
    void OnEnable()
    {
        UpdateMap();
        InitializeMap();
    }

    void UpdateMap()
    {
        if (Player)
        {
            PlayermMarker.transform.GetComponent<RectTransform>().anchoredPosition = GetPositionOnMap(Player.position);
            // The icon's Z rotation is the negated world yaw, so a player facing 90 degrees gets
            // -90.
            PlayermMarker.transform.GetComponent<RectTransform>().localEulerAngles = -Vector3.forward * Player.transform.localEulerAngles.y;

            Vector2 temp = PlayermMarker.transform.GetComponent<RectTransform>().anchoredPosition;
            // The marker layer is moved by the negated, clamped player position, so it follows the
            // player only within these bounds.
            temp.x = Mathf.Clamp(temp.x, -362.5f, 362.5f);
            temp.y = Mathf.Clamp(temp.y, -512.5f, 512.5f);
           
            MarkersParent.GetComponent<RectTransform>().anchoredPosition = -temp;

        }
        else
            Debug.LogError("Player Not initialized ... ");


        for (int i = 0; i < mapObjects.Count; ++i)
        {
            // Icons hide while their object is destroyed or inactive and reappear once it is
            // active again.
            if (mapObjects[i])
            {
                if (mapObjects[i].gameObject.activeInHierarchy)
                {
                    mapMarkers[i].GetComponent<RectTransform>().anchoredPosition = GetPositionOnMap(mapObjects[i].position);
                    mapMarkers[i].gameObject.SetActive(true);
                }
                else
                {
                    mapMarkers[i].gameObject.SetActive(false);
                }

            }
            else
            {
                mapMarkers[i].gameObject.SetActive(false);
            }

        }
    }


    void InitializeMap()
    {
        PauseMapMarker[] mapMarkers = FindObjectsOfType<PauseMapMarker>();

        for (int i = 0; i < mapMarkers.Length; ++i)
            CreateMarker(mapMarkers[i]);
    }

    void CreateMarker(PauseMapMarker _marker)
    {
        GameObject icon = Instantiate(MarkerPrefab);
        icon.transform.SetParent(MarkersParent);
        icon.transform.GetComponent<RectTransform>().localScale = Vector2.one;
        icon.transform.GetComponent<RectTransform>().sizeDelta = Vector2.one * _marker.markerSize;
        icon.transform.GetComponent<RectTransform>().anchoredPosition = GetPositionOnMap(_marker.transform.position);
        icon.GetComponent<Image>().sprite = _marker.markerSprite;
        mapMarkers.Add(icon.transform);
        mapObjects.Add(_marker.transform);
        // Removing the PauseMapMarker component keeps a later enable from creating a second icon
        // for the same object.
        Destroy(_marker);
    }

    /// <summary>
    /// Subtracts Offset, drops Y, and scales X and Z. With Area.x 100 and MapTextureSize.x 512,
    /// world x 50 maps to 50 * 512 / 200 = 128.
    /// </summary>
    Vector2 GetPositionOnMap(Vector3 MarkerPosition)
    {
        MarkerPosition -= Offset;
        Vector2 Temp = Vector2.zero;
        Temp.x = MarkerPosition.x;
        Temp.y = MarkerPosition.z;

        Temp.x *= MapTextureSize.x / (2f * Area.x);
        Temp.y *= MapTextureSize.y / (2f * Area.y);

        return Temp;
    }


}
