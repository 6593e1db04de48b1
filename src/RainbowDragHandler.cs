using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A draggable rainbow band. currentNumber is the slot it sits in now (kept by RainbowSlot),
/// objectNumber the slot its colour belongs to. A band not dropped on a slot goes back.
/// </summary>
public class RainbowDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// The band being dragged now, read by RainbowSlot.OnDrop.
    /// </summary>
    public static GameObject itemBeingDragged;
    public int currentNumber;
    public int objectNumber;

    Vector3 startPosition;
    int startNumber;

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startNumber = currentNumber;
        // Lets the drop raycast reach the slot under the dragged band.
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeingDragged = null;
        GetComponent<Image>().raycastTarget = true;
        // OnDrop runs before this; a band it moved to another slot has a new currentNumber and
        // already sits there, any other band goes back to its own slot.
        if (currentNumber == startNumber)
            transform.position = startPosition;
    }
}
