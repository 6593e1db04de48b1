// Stand-in for the Traffic System plugin's player car: TSSimpleCar drives its transform from the
// throttle ("Vertical") and steering ("Horizontal") axes of UnityEngine.Input while enabled (no
// wheels or physics: it moves at maxSpeed times the throttle and turns only while moving). The
// plugin's TSM.ITS namespace, only imported, gets a placeholder type.
using UnityEngine;

public class TSSimpleCar : MonoBehaviour
{
    public float maxSpeed = 15f;
    public float turnSpeed = 60f;

    void Update()
    {
        float throttle = Input.GetAxis("Vertical"), steer = Input.GetAxis("Horizontal");
        transform.Rotate(Vector3.up, steer * throttle * turnSpeed * Time.deltaTime, Space.World);
        transform.position += transform.forward * (throttle * maxSpeed * Time.deltaTime);
    }
}

namespace TSM.ITS
{
    internal static class NamespacePlaceholder { }
}
