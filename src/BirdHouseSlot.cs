/*
 * Drop target for one bird-house piece. It accepts only the dragged item whose objectNumber equals
 * slotNumber, hides that item, makes the slot fully opaque and counts it toward the controller's
 * eight.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BirdHouseSlot : MonoBehaviour,IDropHandler
{
    public int slotNumber;
    public BirdHouseController bhc;

    /// <summary>
    /// Once set, the slot ignores later drops, so each slot counts toward builtNumber only once.
    /// </summary>
    private bool set;
    public void OnDrop(PointerEventData eventData)
    {
        if(!set && slotNumber == BirdHouseDragHandler.itemBeingDragged.GetComponent<BirdHouseDragHandler>().objectNumber)
        {
            set = true;
            BirdHouseDragHandler.itemBeingDragged.SetActive(false);
            GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            GetComponent<Image>().raycastTarget = false;
            bhc.builtNumber++;
            if (bhc && bhc.builtNumber >= 8)
                bhc.BirdHouseComplete();
        }
    }

    void Start()
    {
        
    }
}
