using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The kick half of the football game, DefendController's twin: the player takes five kicks at
/// the goal, each one an upward swipe (with a left or right lean to aim), while the keeper moves
/// on his own (GoalKeeperController). GoalHitCount counts the goals into goalCount; after the
/// fifth kick the score is kept in References.playerGoals for the defend half and the task is
/// reported.
/// </summary>
public class KickController : MonoBehaviour
{
    public Transform camTarget, resetFootBallPos;
    public GameObject footBall;
    public int goalCount;
    // aimAngle is the turn, in degrees, of a kick aimed left or right.
    public float footBallForceUp = 1, footBallForceForward = 1, aimAngle = 20;

    bool shootw8;
    SmoothFollow smoothFollow;
    Rigidbody footBallRb;
    Animator anime;
    GoalHitCount gh;
    Text goalPlayerText;
    int turns;

    Transform goalTextObj;
    Animator goalHitText, goalMissText;

    void Start()
    {
        smoothFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();
        // The wall-avoidance script is turned off so the camera holds its framing behind the ball.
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
        goalHitText = goalTextObj.GetChild(2).GetComponent<Animator>();
        goalMissText = goalTextObj.GetChild(3).GetComponent<Animator>();

        goalMissText.GetComponent<Text>().text = "Missed";
        goalPlayerText.text = goalCount + "/5";

        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.kickTutorial, true);
    }

    void Update()
    {
        // One kick per turn, taken while the ball waits at its spot.
        if (!shootw8 && SwipeManager.Instance.IsSwiping(SwipeDirection.Up))
        {
            if (SwipeManager.Instance.IsSwiping(SwipeDirection.Left))
            {
                KickBall(-aimAngle);
            }
            else if (SwipeManager.Instance.IsSwiping(SwipeDirection.Right))
            {
                KickBall(aimAngle);
            }
            else
            {
                KickBall(0);
            }
        }
    }

    void KickBall(float angle)
    {
        shootw8 = true;
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.kickTutorial, false);
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.FOOTBALL);
        anime.SetTrigger("Kick");

        footBall.transform.rotation = resetFootBallPos.rotation * Quaternion.Euler(0, angle, 0);
        footBallRb.velocity += footBallForceForward * footBall.transform.forward;
        footBallRb.velocity += footBallForceUp * footBall.transform.up;
        turns++;
        // Each kick is resolved four seconds later, whatever happens to the ball.
        Invoke("ReShoot", 4);
    }

    void ReShoot()
    {
        goalPlayerText.text = goalCount + "/5";

        // doOnce is false only if the goal was hit during this kick.
        if (!gh.doOnce)
        {
            goalHitText.SetTrigger("pop");
        }
        else
        {
            goalMissText.SetTrigger("pop");
        }

        if (turns >= 5)
        {
            SingletonForScripts<References>.Instance.playerGoals = goalCount;
            StartCoroutine(EndTask());
        }
        else
        {
            gh.doOnce = true;
            footBallRb.velocity = Vector3.zero;
            footBallRb.angularVelocity = Vector3.zero;
            footBall.transform.position = resetFootBallPos.position;
            footBall.transform.rotation = resetFootBallPos.rotation;
            shootw8 = false;
        }
    }

    /// <summary>
    /// The kicks decide nothing by themselves: the defend half compares its goals with
    /// playerGoals, so this half always reports its task done.
    /// </summary>
    System.Collections.IEnumerator EndTask()
    {
        yield return new WaitForSeconds(2);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
