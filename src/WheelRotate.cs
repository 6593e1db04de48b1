using UnityEngine;

public class WheelRotate : MonoBehaviour {

    public bool move;

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            // Each frame turns the wheel 3 degrees about x, so the turn rate depends on frame
            // rate.
            transform.Rotate(3, 0, 0);
        }
        else
        {
            transform.Rotate(0, 0, 0);
        }
    }
}
