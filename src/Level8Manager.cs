/*
 * Records each item's starting position and rotation in Start, in arrays that run parallel to
 * items by index. resetItemPosition drops the currently held item back to its recorded pose, turns
 * its collider and first "glow" child back on, and clears the player's hand. On the first manager,
 * snow is shown for five seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class Level8Manager : MonoBehaviour {
    public bool isFirst;
    public GameObject snow;
    public GameObject[] items;
    public GameObject[] neighbours;
    GameObject pickedItem;
    Vector3[] ItemsStartPos;
    Quaternion[] ItemsStartRot;
    List<int> availableItem = new List<int>();
    void Start()
    {
        GetComponent<LevelTargets>().DisableTarget();

        ItemsStartPos = new Vector3[items.Length];
        ItemsStartRot = new Quaternion[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            ItemsStartPos[i] = items[i].transform.position;
            ItemsStartRot[i] = items[i].transform.rotation;
        }

        if (isFirst == true)
        {
            FindObjectOfType<QuestSystem>().showTaskOnStart = false;
            snow.SetActive(true);
            Invoke("DeleteSnow", 5);
        }
    }

    void DeleteSnow()
    {
        snow.SetActive(false);
    }
    /// <summary>
    /// Needs ToPickUp to be set. An item not in the items array is still released and re-lit but
    /// keeps its current position.
    /// </summary>
    public void resetItemPosition()
    {
        InteractionManager IM = FindObjectOfType<InteractionManager>();
        IM.ToPickUp.transform.parent = null;
        IM.ToPickUp.GetComponentInChildren<BoxCollider>().enabled = true;
        Transform[] childs = IM.ToPickUp.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < childs.Length; i++)
        {
            // Only the first child whose name contains "glow" is reactivated, including children
            // that start out inactive.
            if (childs[i].name.Contains("glow"))
            {
                childs[i].gameObject.SetActive(true);
                break;
            }
        }
   
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == IM.ToPickUp)
            {
                IM.ToPickUp.transform.position = ItemsStartPos[i];
                IM.ToPickUp.transform.rotation = ItemsStartRot[i];
            }
        }
        IM.ToPickUp = null;
        FindObjectOfType<HandPosition>().Grabed = false;
    }
}
