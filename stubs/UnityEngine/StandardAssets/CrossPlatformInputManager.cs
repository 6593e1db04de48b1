// Stand-in for Unity Standard Assets' CrossPlatformInputManager: its virtual buttons read
// UnityEngine.Input's buttons (which the host sets through StandIn.Engine).
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name) { return UnityEngine.Input.GetButton(name); }
        public static bool GetButtonDown(string name) { return UnityEngine.Input.GetButtonDown(name); }
    }
}
