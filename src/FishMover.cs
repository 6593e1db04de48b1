/*
 * Swims a fish around movePoints in a loop, facing the current point each frame and moving forward
 * through its rigidbody each physics step. CaptureFish leaves a captured copy parented to the
 * hook, sends this fish back to where it started, and ResetFish restarts the loop from point 0
 * five seconds later with a new random speed.
 */
using UnityEngine;

public class FishMover : MonoBehaviour
{
    public Transform[] movePoints;
    public GameObject capturedFish;
    public bool moveFish = true;
    public float fishMaxMoveSpeed = 0.1f;
    public float fishMinMoveSpeed = 0.05f;
    public float toleranceDistance = 1f;
    int targetIndex = 0;
    Rigidbody rb;
    Vector3 fishStartPos;
    float fishMoveSpeed;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        fishStartPos = transform.position;
        fishMoveSpeed = Random.Range(fishMinMoveSpeed, fishMaxMoveSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        if (moveFish)
        {
            if (Vector3.Distance(transform.position, movePoints[targetIndex].position) < toleranceDistance)
            {
                targetIndex++;
                // Wraps around, so with three points the order runs 0, 1, 2, 0.
                if (targetIndex >= movePoints.Length)
                    targetIndex = 0;
            }

            transform.LookAt(movePoints[targetIndex]);
        }
    }

    void FixedUpdate()
    {
        if (moveFish)
        {
            // Step size is per fixed update, so a speed of 0.1 moves 0.1 units every physics step.
            rb.MovePosition(transform.position + transform.forward * fishMoveSpeed);

        }
    }

    public void CaptureFish(Transform hook)
    {
        GameObject go = Instantiate(capturedFish, transform.position, transform.rotation);
        go.transform.parent = hook;
        go.transform.localPosition = new Vector3(0, -0.1f, -0.7f);
        go.transform.localEulerAngles = new Vector3(180, 180, 180);
        moveFish = false;
        transform.position = fishStartPos;
        Invoke("ResetFish", 5);

    }
    public void ResetFish()
    {
        moveFish = true;
        targetIndex = 0;
        fishMoveSpeed = Random.Range(fishMinMoveSpeed, fishMaxMoveSpeed);
    }



}
