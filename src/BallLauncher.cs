/*
 * Throws the ball along a parabola to a target that switches between two court ends on each call.
 * Launch first calls GetBallPosition, which flips TowardMom, moves the target, picks gravity and
 * the apex height h, and passes the target's x to TennisPlayController. CalculateLaunchData then
 * solves the launch velocity from the ball's current position, h and gravity. Gravity is set for
 * the whole scene through Physics.gravity. The ball's own gravity is off until the first Launch.
 */
using UnityEngine;

public class BallLauncher : MonoBehaviour
{
    private struct LaunchData
    {
        public readonly Vector3 initialVelocity;
        public readonly float timeToTarget;

        public LaunchData(Vector3 initialVelocity, float timeToTarget)
        {
            this.initialVelocity = initialVelocity;
            this.timeToTarget = timeToTarget;
        }
    }

    public Rigidbody ball;
    public Transform target;
    public Vector2 gravityRange;

    public float h = 25;
    public float gravity = -18;

    public bool debugPath;

    public bool TowardMom = true;
    Vector2 ZRange = new Vector2(-61.5f, -49.5f);
    Vector2 XRange = new Vector2(79, 83);
    Vector2 heightRange = new Vector2(1.8f, 2.5f);

    void Start()
    {
        // Holds the ball in place until Launch turns gravity on.
        ball.useGravity = false;
    }

    public void Launch()
    {
        GetBallPosition();

        // Physics.gravity is global, so after a launch every rigidbody in the scene falls with
        // this value.
        Physics.gravity = Vector3.up * gravity;
        ball.useGravity = true;

        ball.velocity = CalculateLaunchData().initialVelocity;
    }

    LaunchData CalculateLaunchData()
    {
        float displacementY = target.position.y - ball.position.y;
        Vector3 displacementXZ = new Vector3(target.position.x - ball.position.x, 0,
            target.position.z - ball.position.z);

        // Adds the rise time to the apex and the fall time from the apex to the target. This needs
        // gravity below zero and h at or above displacementY. For example, h = 2, gravity = -18
        // and displacementY = -1 give 0.471 + 0.577 ≈ 1.05 s.
        float time = Mathf.Sqrt(-2 * h / gravity) + Mathf.Sqrt(2 * (displacementY - h) / gravity);
        // This vertical speed peaks exactly h above the ball. With the numbers above it is
        // sqrt(72) ≈ 8.49 m/s.
        Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * h);
        // Horizontal speed is constant, so the ball covers the ground distance in exactly the
        // flight time. For example, 12 units over 1.05 s is about 11.4 m/s.
        Vector3 velocityXZ = displacementXZ / time;

        // -Sign(gravity) is 1 for negative gravity, so the vertical component points upward.
        return new LaunchData(velocityXZ + velocityY * -Mathf.Sign(gravity), time);
    }

    void DrawPath()
    {
        LaunchData launchDatas = CalculateLaunchData();
        Vector3 previousDrawPoints = ball.position;

        int resolution = 30;
        for (int i = 1; i <= resolution; i++)
        {
            float simulationTime = i / (float)resolution * launchDatas.timeToTarget;
            // Uses the same motion the rigidbody follows, p = v·t + g·t²/2, sampled at 30 equal
            // steps up to the arrival time.
            Vector3 displacement = launchDatas.initialVelocity * simulationTime + Vector3.up * gravity * simulationTime * simulationTime / 2f;
            Vector3 drawPoint = ball.position + displacement;

            Debug.DrawLine(previousDrawPoints, drawPoint, Color.green);
            previousDrawPoints = drawPoint;
        }
    }

    void GetBallPosition()
    {
        if (TowardMom)
        {
            TowardMom = false;


            // The values 0–5 out of 0–9 choose gravityRange.x, which gives it a 60% chance.
            int rnd = Random.Range(0, 10);
            gravity = rnd < 6 ? gravityRange.x : gravityRange.y;

            if (gravity == gravityRange.y)
            {
                h = heightRange.x;
            }
            else
            {
                h = Random.Range(heightRange.x, heightRange.y);
            }
            // Turns h from a world height into the apex height above the ball, which is what
            // CalculateLaunchData expects.
            h -= ball.transform.position.y;


            Vector3 targetPosition = new Vector3(0, 0, ZRange.y);
            // Random.Range(-1, 2) on ints gives -1, 0 or 1, so x is 79, 81 or 83.
            targetPosition.x = (Random.Range(-1, 2) * 2) + 81;//XRange_Target
            target.transform.position = targetPosition;
            TennisPlayController.targetX = targetPosition.x;
        }
        else
        {
            TowardMom = true;
            // The return shot on this branch uses only gravityRange.x.
            gravity = gravityRange.x;

            Vector3 targetPosition = new Vector3(0, 0, ZRange.x);
            targetPosition.x = (Random.Range(-1, 2) * 2) + 81;  //XRange_Target
            target.transform.position = targetPosition;
            // Height above the ball, as on the other branch.
            h = Random.Range(heightRange.x, heightRange.y);
            h -= ball.transform.position.y;
            TennisPlayController.targetX = targetPosition.x;
        }
    }

}
