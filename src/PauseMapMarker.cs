/*
 * Icon sprite and size the pause map uses for this object's marker.
 */
using UnityEngine;

public class PauseMapMarker : MonoBehaviour
{
    public Sprite markerSprite;
    public float markerSize=6.5f;	
	
}
