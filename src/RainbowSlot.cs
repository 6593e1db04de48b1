/*
 * Swaps two rainbow pieces when one is dropped on this slot: the dragged piece's currentNumber
 * gives its slot, the two RectTransforms trade places in rc.rainbow, each snaps to its slot's
 * anchored position and takes its new index, then the controller checks completion.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RainbowSlot : MonoBehaviour, IDropHandler
{
    public int slotNumber;
    public RainbowController rc;
    bool set = false;
    public void OnDrop(PointerEventData eventData)
    {
        int grabedSlot = RainbowDragHandler.itemBeingDragged.GetComponent<RainbowDragHandler>().currentNumber;

        // Dropping a piece on its own slot swaps it with itself, so it is only snapped back into
        // place.
        RectTransform temp = rc.rainbow[grabedSlot];
        rc.rainbow[grabedSlot] = rc.rainbow[slotNumber];
        rc.rainbow[slotNumber] = temp;
        rc.rainbow[slotNumber].anchoredPosition3D = rc.rainbowSlots[slotNumber].anchoredPosition3D;
        rc.rainbow[grabedSlot].anchoredPosition3D = rc.rainbowSlots[grabedSlot].anchoredPosition3D;
        rc.rainbow[slotNumber].GetComponent<RainbowDragHandler>().currentNumber = slotNumber;
        rc.rainbow[grabedSlot].GetComponent<RainbowDragHandler>().currentNumber = grabedSlot;
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
        rc.CheckCompletion();
    }
    // Start is called before the first frame update
    void Start()
    {

    }


}
