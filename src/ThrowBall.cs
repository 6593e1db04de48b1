using UnityEngine;

public class ThrowBall : MonoBehaviour
{

    public float Force;
    public Transform Direction;
    public bool throwActive;

    public void Throw()
    {
        // throwActive stays true after the first throw, so each ball is thrown only once.
        if (!throwActive)
        {
            FindObjectOfType<PlayTask>().ThrowBall();
            Invoke("applyforce", 1);
        }
    }

    void applyforce()
    {
        if (!throwActive)
        {
            throwActive = true;
            gameObject.transform.SetParent(null);
            GetComponent<Rigidbody>().isKinematic = false;
            // The ball is unparented and made physical, then given an impulse along Direction's
            // forward scaled by Force.
            GetComponent<Rigidbody>().AddForce(Direction.forward * Force,ForceMode.Impulse);
        }
    }
}
