// Stand-in for the Easy Touch Controls plugin: ETCInput reads the controls' axes and buttons
// from UnityEngine.Input (set by the host through StandIn.Engine); an ETCButton is the button
// named after its GameObject, an ETCJoystick drives the axes axisXName and axisYName.
using System;
using UnityEngine;
using UnityEngine.Events;

public static class ETCInput
{
    public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
    public static bool GetButton(string buttonName) { return Input.GetButton(buttonName); }
}

public class ETCButton : MonoBehaviour
{
    [Serializable] public class OnUPHandler : UnityEvent { }
    public OnUPHandler onUp = new OnUPHandler();

    // Releases the button as lifting the finger does: it reads up this frame and no longer held.
    public void UpAction()
    {
        Input.buttonsHeld.Remove(name);
        Input.buttonsUp.Add(name);
        onUp.Invoke();
    }
}

public class ETCJoystick : MonoBehaviour
{
    public string axisXName = "Horizontal";
    public string axisYName = "Vertical";
    bool activatedField = true;

    // A deactivated joystick stops driving its axes: they go back to rest.
    public bool activated
    {
        get { return activatedField; }
        set
        {
            activatedField = value;
            if (value) return;
            Input.axes[axisXName] = 0f;
            Input.axes[axisYName] = 0f;
        }
    }
}
