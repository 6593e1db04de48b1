using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A draggable bird-house part; objectNumber names the slot it fits. A part not taken by its slot
/// goes back to where the drag began.
/// </summary>
public class BirdHouseDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// The part being dragged now, read by BirdHouseSlot.OnDrop.
    /// </summary>
    public static GameObject itemBeingDragged;
    public int objectNumber;

    Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        // Lets the drop raycast reach the slot under the dragged part.
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // OnDrop runs before this, so a part its slot took is already hidden.
        itemBeingDragged = null;
        GetComponent<Image>().raycastTarget = true;
        transform.position = startPosition;
    }
}
