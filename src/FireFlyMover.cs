/*
 * Flies a firefly forward through its rigidbody toward a target transform, and a free firefly
 * picks a fresh random target whenever it comes within toleranceDistance. Capturing a free firefly
 * spawns a captured copy, which InitCapturedFly points at the controller's capturedFlyTarget; when
 * the copy arrives it reports to the controller and destroys itself. Meanwhile the free firefly
 * jumps to movePoints[0], stops, and resumes with a new speed after three seconds.
 */
using UnityEngine;

public class FireFlyMover : MonoBehaviour
{
    public Transform[] movePoints;
    public GameObject capturedFireFly;
    public FireFlyController ffc;
    public bool capturedFly;
    Rigidbody rb;

    float fireFlyMoveSpeed;
    Transform fireFlySprite;
    public bool moveFireFly = true;
    public float fireFlyMaxMoveSpeed = 0.1f;
    public float fireFlyMinMoveSpeed = 0.05f;
    public float toleranceDistance = 1f;
    /// <summary>
    /// Since targetIndex never changes, slot 1 of movePoints is the only target, and slot 0 is the
    /// spot a captured firefly is sent back to.
    /// </summary>
    int targetIndex = 1;
    public float rotationSmoothing = 1f;
    void Start()
    {
        // A captured copy skips this set-up because InitCapturedFly, called right after
        // Instantiate, does the same work with the controller's target.
        if (!capturedFly)
        {
            rb = GetComponent<Rigidbody>();
            fireFlyMoveSpeed = Random.Range(fireFlyMinMoveSpeed, fireFlyMaxMoveSpeed);
            GetNewRandomPoint();
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (moveFireFly)
        {
            if (Vector3.Distance(transform.position, movePoints[targetIndex].position) < toleranceDistance)
            {
                // Clearing the flag first stops a captured copy before it is destroyed, while for
                // a free firefly GetNewRandomPoint sets it again at once.
                moveFireFly = false;
                if (!capturedFly)
                {
                    GetNewRandomPoint();
                }
                else
                {
                    ffc.CaptureFireFly();
                    Destroy(gameObject);
                }
            }

            if (!capturedFly)
            {
                Vector3 direction = movePoints[targetIndex].position - transform.position;
                Quaternion lookRotation = Quaternion.LookRotation(direction);
                transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * rotationSmoothing);
            }
            else
                transform.LookAt(movePoints[targetIndex]);
        }
    }
    void GetNewRandomPoint()
    {
        // Picks a local x in [-550, 550] and y in [-270, 150], with z kept at 0, relative to the
        // target's parent.
        float x = Random.Range(-550f, 550f);
        float y = Random.Range(-270f, 150f);
        movePoints[targetIndex].localPosition = new Vector3(x, y, 0);
        moveFireFly = true;
    }
    void FixedUpdate()
    {
        if (moveFireFly)
        {
            // Speed is a distance per physics step, not per second, so the flight pace follows the
            // fixed timestep.
            rb.MovePosition(transform.position + transform.forward * fireFlyMoveSpeed);

        }
    }
    public void InitCapturedFly(FireFlyController controller)
    {
        ffc = controller;
        transform.parent = controller.transform.GetChild(0).GetChild(0);
        movePoints[targetIndex] = ffc.capturedFlyTarget;
        rb = GetComponent<Rigidbody>();
        fireFlyMoveSpeed = Random.Range(fireFlyMinMoveSpeed, fireFlyMaxMoveSpeed);
        moveFireFly = true;
    }
    public void CaptureFireFly()
    {
        GameObject go = Instantiate(capturedFireFly, transform.position, transform.rotation);
        go.GetComponent<FireFlyMover>().InitCapturedFly(ffc);
        moveFireFly = false;
        transform.position = movePoints[0].position;
        Invoke("ResetFireFly", 3);

        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
    }
    public void ResetFireFly()
    {
        moveFireFly = true;
        fireFlyMoveSpeed = Random.Range(fireFlyMinMoveSpeed, fireFlyMaxMoveSpeed);
    }


}
