/*
 * Forwards a plate pick to the MakeTableTask on dropPos, which enables that setting's collider and
 * glow.
 */
using UnityEngine;

public class PickPlate : MonoBehaviour
{
    public GameObject dropPos;
    public void PlatePicked()
    {
        dropPos.GetComponent<MakeTableTask>().PickedPlate();
    }
}
