/*
 * Moves one tennis character, player or NPC, along a single court line. Each character first walks
 * to targetStartPosition in LateUpdate, and root motion then drives movement through the
 * animator's walk integer. The player reads left, right and attack input, while the NPC walks
 * toward the shared static targetX. Every frame, the position is clamped to ClampRange in x, with
 * y at 0 and z at the starting z. Ball contact relaunches the ball: for the player only while the
 * hit window is open, and for the NPC always, with an attack.
 */
using UnityEngine;

public class TennisPlayController : MonoBehaviour
{
    public float moveSpeed = 1;
    public Transform targetStartPosition;
    bool isReached;
    /// <summary>
    /// Static, so all instances share one value; each Start overwrites it with its own start x.
    /// </summary>
    public static float targetX;
    public BallLauncher ballLauncher;
    public bool PlayerControl;
    public Vector2 ClampRange;
    Animator animator;
    bool startHitDetect;

    /// <summary>
    /// Start z, enforced every frame by ClampPosition.
    /// </summary>
    private float ZPosition;

    public TennisPlayController OtherPlayer;

    public Transform BallStartPosition;
    // Use this for initialization
    void Start()
    {
        targetX = targetStartPosition.position.x;
        ZPosition = targetStartPosition.position.z;
        animator = GetComponent<Animator>();
        animator.applyRootMotion = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Until the player reaches its start position it also goes through MoveNPC, as the NPC
        // always does.
        if (isReached && PlayerControl)
        {
            int walkDir = 0;
            if (Input.GetKey(KeyCode.D) || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Right"))
            {
                walkDir = 1;
            }
            else if (Input.GetKey(KeyCode.A) || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Left"))
            {
                walkDir = -1;
            }
            SetWalkState(walkDir);

            if (Input.GetKeyDown(KeyCode.Space)|| UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Attack"))
            {
                Attack();
            }
        }
        else
            MoveNPC();
    }

    public void RestartGame()
    {
        ballLauncher.TowardMom =false;
        ballLauncher.ball.transform.position = BallStartPosition.position;
        ballLauncher.ball.gameObject.SetActive(true);
        Attack();
        ballLauncher.Launch();
    }

    /// <summary>
    /// Opens the window in which the player's trigger contact with the ball relaunches it;
    /// DetectHitEnd closes it.
    /// </summary>
    void DetectHitStart()
    {
        startHitDetect = true;
    }

    void DetectHitEnd()
    {
        startHitDetect = false;
    }

    void MoveNPC()
    {
        // A 0.4-unit dead zone stops walking near targetX. Below targetX the walk value is 1 for
        // the player and -1 for the NPC, and above it the signs are swapped.
        if (Mathf.Abs(transform.position.x - targetX) > 0.4f)
        {
            if (transform.position.x < targetX)
            {
                SetWalkState(PlayerControl ? 1 : -1);
            }
            else
            {
                SetWalkState(PlayerControl ? -1 : 1);
            }
        }
        else
        {
            SetWalkState(0);
        }
    }

    void NPCAttack()
    {
        if (!PlayerControl)
        {
        }
    }

    void LateUpdate()
    {
        if (!isReached)
        {
            MoveTowardTarget();
        }
        // Runs after the animation update, so root motion can never push the character off its
        // line or out of ClampRange.
        ClampPosition();
    }

    void ClampPosition()
    {
        Vector3 pos = transform.position;
        pos.y = 0;
        pos.x = Mathf.Clamp(pos.x, ClampRange.x, ClampRange.y);
        pos.z = ZPosition;
        transform.position = pos;
    }

    void MoveTowardTarget()
    {
        transform.position = Vector3.MoveTowards(transform.position, targetStartPosition.position, moveSpeed * Time.deltaTime);
        // A squared distance under 0.15 means within about 0.39 units, after which the character
        // is snapped exactly onto the start pose.
        if (Vector3.SqrMagnitude(transform.position - targetStartPosition.position) < 0.15f)
        {
            isReached = true;
            animator.applyRootMotion = true;
            StartWalkDone();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "TennisBall" && PlayerControl && startHitDetect)
        {
            ballLauncher.Launch();
        }
        else if (other.gameObject.name == "TennisBall" && !PlayerControl )
        {
            Attack();
            ballLauncher.Launch();
        }
    }

    void Attack()
    {
        // The player swings right only when the ball has a larger x; in every other case,
        // including every NPC swing, it swings left.
        if (transform.position.x < ballLauncher.ball.position.x && PlayerControl)
        {
            AttackRight();
        }
        else
        {
            AttackLeft();
        }
    }

    void StartWalkDone()
    {
        transform.CopyTransform(targetStartPosition);
        animator.SetBool(TennisAnimatorState.DoneStartWalk.ToString(), true);
    }

    void AttackRight()
    {
        animator.SetTrigger(TennisAnimatorState.AttackRight.ToString());
    }

    void AttackLeft()
    {
        animator.SetTrigger(TennisAnimatorState.AttackLeft.ToString());
    }

    void SetWalkState(int value)
    {
        // The enum names double as animator parameter names, so renaming one breaks the animator
        // lookup.
        animator.SetInteger(TennisAnimatorState.Walk.ToString(), value);
    }
}
