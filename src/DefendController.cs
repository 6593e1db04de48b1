/*
 * A penalty-defence mini game in which this object is the goalkeeper. Start aims the camera, reads
 * the score labels from the children of GoalText and schedules the first KickBall after 8 s.
 * KickBall fires the ball in one of three random directions and schedules ReShoot 4 s later.
 * During that time one left or right swipe calls DefendBall, which picks a movePoint that Update
 * slides the keeper toward. ReShoot shows a goal or Defended pop, resets the ball and keeper, and
 * kicks again 2 s later. After five kicks it compares References.playerGoals with goalCount to
 * report a win or a loss. GoalHitCount on the ball increments goalCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefendController : MonoBehaviour
{
    public Transform camTarget, resetFootBallPos, goalKicker;
    public GameObject footBall;
    public int goalCount;
    public Transform [] movePoints;
    public float footBallForceUp = 1, footBallForceForward = 1, keeperMoveSmoothing = 1, invokeTime = 1;

    /// <summary>
    /// shootw8 is true from a kick until ReShoot clears it: swipes are read only in that span, and
    /// KickBall ignores repeat calls. defendw8 allows one dive per shot.
    /// </summary>
    bool shootw8;
    bool defendw8;
    GameObject Player;
    SmoothFollow smoothFollow;
    Rigidbody footBallRb;
    Animator anime;
    GoalHitCount gh;
    Text goalPlayerText, goalEnemyText;
    /// <summary>
    /// Kicks taken so far; ReShoot ends the game once this reaches 5.
    /// </summary>
    int turns;
    bool moveGoalKeeper;
    int moveKeeperIndex;
    Vector3 originalKeeperPos;

    Transform goalTextObj;
    Animator goalHitText, goalMissText;

    // Use this for initialization
    void Start()
    {
        smoothFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();
        smoothFollow.gameObject.GetComponent<ProtectFromWall>().enabled = false;
        smoothFollow.GetComponent<Camera>().fieldOfView = 60;
        smoothFollow.target = camTarget;
        smoothFollow.LerpDistance = 2;
        smoothFollow.TargetDistance = 2;
        smoothFollow.height = 1.7f;
        footBallRb = footBall.GetComponent<Rigidbody>();
        gh = footBall.GetComponent<GoalHitCount>();
        anime = GetComponent<Animator>();

        goalTextObj = GameObject.Find("GoalText").transform;
        goalPlayerText = goalTextObj.GetChild(0).GetComponent<Text>();
        goalEnemyText = goalTextObj.GetChild(1).GetComponent<Text>();
        goalHitText = goalTextObj.GetChild(2).GetComponent<Animator>();
        goalMissText = goalTextObj.GetChild(3).GetComponent<Animator>();

        // The fourth child's label is changed to Defended, so its pop means the keeper stopped the
        // shot.
        goalMissText.GetComponent<Text>().text = "Defended";
        originalKeeperPos = transform.position;

        goalPlayerText.text = SingletonForScripts<References>.Instance.playerGoals + "/5";

        // The first kick comes 8 s after start.
        Invoke("KickBall", 8);

        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.defendTutorial, true);
    }

    // Update is called once per frame
    void Update()
    {
        if (shootw8)
        {
            // A right swipe sends 0, which targets movePoints[1]; a left swipe sends 1, which
            // targets movePoints[0]. Update never sends the centre value 2.
            if (SwipeManager.Instance.IsSwiping(SwipeDirection.Right))
            {
                DefendBall(0);
            }
            else if (SwipeManager.Instance.IsSwiping(SwipeDirection.Left))
            {
                DefendBall(1);
            }
        }

        if (moveGoalKeeper)
        {
            // MoveTowards moves at most deltaTime * keeperMoveSmoothing per frame and never
            // overshoots. It returns the target exactly once it is close enough, so the equality
            // check below is reached.
            transform.position = Vector3.MoveTowards(transform.position, movePoints[moveKeeperIndex].position, Time.deltaTime * keeperMoveSmoothing);

            if (transform.position == movePoints[moveKeeperIndex].position)
            {
                moveGoalKeeper = false;
                anime.GetComponent<Animator>().SetBool("MoveR", false);
                anime.GetComponent<Animator>().SetBool("MoveL", false);
            }
        }
    }

    void KickBall()
    {
        if (!shootw8)
        {
            // The integer Range excludes its upper bound, so r is 0, 1 or 2, giving a yaw of 290,
            // 250 or 270 degrees.
            int r = Random.Range(0, 3);
            shootw8 = true;
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.FOOTBALL);
            Invoke("ReShoot", 4);
            if (r == 2)
            {
                footBall.transform.eulerAngles = new Vector3(0, 270, 0);
            	// The launch is added to the current velocity; ReShoot zeroes the velocity before
            	// the next kick.
            	footBallRb.velocity += footBallForceForward * footBall.transform.forward;
            	footBallRb.velocity += footBallForceUp * footBall.transform.up;
            }
            else if (r == 0)
            {
                footBall.transform.eulerAngles = new Vector3(0, 290, 0);
            	footBallRb.velocity += footBallForceForward * footBall.transform.forward;
            	footBallRb.velocity += footBallForceUp * footBall.transform.up;
            }
            else if (r == 1)
            {
                footBall.transform.eulerAngles = new Vector3(0, 250, 0);
                footBallRb.velocity += footBallForceForward * footBall.transform.forward;
                footBallRb.velocity += footBallForceUp * footBall.transform.up;
            }
            goalKicker.GetComponent<Animator>().SetTrigger("Kick");
            turns++;
        }
    }

    void DefendBall(int dir)
    {
        if(!defendw8)
        {
            defendw8 = true;

            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.defendTutorial, false);

            if (dir == 2)      // Center
            {
                // Do not move
                moveGoalKeeper = false;
            }
            else if (dir == 0) // Right
            {
                moveKeeperIndex = 1;
                moveGoalKeeper = true;
                anime.SetBool("MoveR", true);
            }
            else if (dir == 1) // Left
            {
                moveKeeperIndex = 0;
                moveGoalKeeper = true;
                anime.SetBool("MoveL", true);
            }
        }
    }

    void ResetTime()
    {
        Time.timeScale = 1;
    }

    void ReShoot()
    {
        goalEnemyText.text = goalCount + "/5";

        // Example: playerGoals 3 and goalCount 3 gives a win, because a tie counts as a win.
        if (turns >= 5)
        {
            if (SingletonForScripts<References>.Instance.playerGoals >= goalCount)
            {
                StartCoroutine(WinLose(true));

                anime.SetTrigger("Victory");
            }
            else
            {
                StartCoroutine(WinLose(false));
            }

        }
        else
        {
            shootw8 = false;
            defendw8 = false;

            // doOnce is false only if GoalHitCount recorded a goal this shot, which shows the goal
            // pop; otherwise the Defended pop shows. It is then set back to true for the next
            // shot.
            if (!gh.doOnce)
            {
                goalHitText.SetTrigger("pop");
            }
            else
            {
                goalMissText.SetTrigger("pop");
            }
            gh.doOnce = true;

            moveGoalKeeper = false;
            anime.SetBool("MoveR", false);
            anime.SetBool("MoveL", false);

            footBallRb.velocity = Vector3.zero;
            footBallRb.angularVelocity = Vector3.zero;
            footBall.transform.localPosition = resetFootBallPos.position;
            footBall.transform.localRotation = resetFootBallPos.localRotation;
            // The keeper goes back to the position recorded in Start.
            transform.position = originalKeeperPos;
            
            Invoke("KickBall", 2);
        }
    }

    System.Collections.IEnumerator WinLose(bool win)
    {
        yield return new WaitForSeconds(2);
        if (win)
        {
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
        else
        {
            FindObjectOfType<QuestSystem>().TaskComplete(false);
        }
    }
}
