using UnityEngine;

/// <summary>
/// Toggles on each call; the meat becomes clickable one second after opening and stops being
/// clickable as soon as it closes.
/// </summary>
public class FridgeTask : MonoBehaviour
{
    public Collider MeatColliderActive;
    public bool isOPen;

    public void Open()
    {
        // A quick close after an open cancels the pending Active call, so the collider stays
        // disabled while the fridge is closed.
        isOPen = !isOPen;
        if (isOPen)
        {
            Invoke("Active", 1);
        }
        else
        {
            CancelInvoke("Active");
            MeatColliderActive.enabled = false;
        }

    }
    void Active()
    {
        MeatColliderActive.enabled = true;
    }

}
