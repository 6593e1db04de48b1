using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One decoration of the snowman mini-game (Level6Manager.UIItems) or of the decorating window. It
/// follows the finger while dragged; let go within snapDistance of target it snaps there and counts
/// as placed, anywhere else it goes back to where the drag began.
/// </summary>
public class TouchDragListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform target;
    // In the canvas's units, the same as the pointer's screen pixels on an overlay canvas.
    public float snapDistance = 50f;
    [HideInInspector]
    public bool placed;

    Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (placed)
            return;
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (placed)
            return;
        if (Vector3.Distance(transform.position, target.position) < snapDistance)
        {
            transform.position = target.position;
            placed = true;
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
            // Counts toward a finished room in the decorating window (DecorateRoom1).
            References.Instance.CounterForRoomDecorate++;
            // Level6Manager holds the effect shown for a right placement.
            if (FindObjectOfType<Level6Manager>())
                FindObjectOfType<Level6Manager>().correct.Play();
        }
        else
        {
            transform.position = startPosition;
        }
    }
}
