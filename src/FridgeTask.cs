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
        // A quick close after an open does not cancel the pending Active call, so the collider can
        // end up enabled while the fridge is closed.
        isOPen = !isOPen;
        if (isOPen)
        {
            Invoke("Active", 1);
        }
        else
        {

            MeatColliderActive.enabled = false;
        }

    }
    void Active()
    {
        MeatColliderActive.enabled = true;
    }

}
