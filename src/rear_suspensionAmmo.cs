/*
 * Each frame aims this object at target and scales ammoSpring's height from pendulumAngle's
 * rotation.
 */
using UnityEngine;

public class rear_suspensionAmmo : MonoBehaviour {
    public Transform target;
    public Transform ammoSpring;
    public Transform pendulumAngle;

	void Update () {
	    transform.LookAt(target);
        ammoSpring.localScale = new Vector3(1f,0.5f-pendulumAngle.localRotation.x*5,1f);
    }
}
