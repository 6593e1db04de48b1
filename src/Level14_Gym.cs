/*
 * Runs a gym level where the player does four timed exercises on the player's Animator. Excercise
 * picks a camera target, a sound, an animator bool and an exercise code from 1 to 4, then
 * schedules ExcerciseDone for 15 seconds later. ExcerciseDone undoes those settings and restores
 * the follow camera and HUD. It finds the bool again through animations[excercise - 1], so the
 * codes and the array order must stay aligned. After four completions, End shows the equipment
 * objects again and reports the quest task as won.
 */
using UnityEngine;

public class Level14_Gym : MonoBehaviour
{
    public Transform TreamillCam, WeightCam, BoxingCam, PushupsCam;

    public Animator punchingBag;

    public Transform weights;

   private Animator anim;
    /// <summary>
    /// excercise holds the code of the running exercise (1 treadmill, 2 pushups, 3 weight lift, 4
    /// boxing), and excerciseDone counts finished runs.
    /// </summary>
    private int excerciseDone, excercise;

    /// <summary>
    /// Order matters because index excercise - 1 selects the bool, e.g. code 3 gives "WeightLift"
    /// and code 1 gives "Jogging".
    /// </summary>
    private string[] animations = { "Jogging", "Pushup", "WeightLift", "Boxing" };

    Transform playerCam, RightHand;
    GameObject equipements1, equipements2;
    public bool lifting;
    Vector3 initPosWeight;

    // Use this for initialization
    void Start()
    {
        // Detached from any parent, so its localPosition equals its world position; this lets
        // ExcerciseDone restore the saved world position by assigning localPosition.
        weights.SetParent(null);
        initPosWeight = weights.position;
        RightHand = GameObject.FindGameObjectWithTag("Player")
          .GetComponent<HandPosition>().RightHand.transform;
        equipements1 = GameObject.Find("pasted__group5").gameObject;
        equipements2 = GameObject.Find("pasted__pasted__barbell").gameObject;

        equipements1.SetActive(false);
        equipements2.SetActive(false);
        playerCam = GameObject.FindGameObjectWithTag("Player").transform.Find("CameraFollow").transform;
        anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        Invoke("DisableHand", 4.4f);
    }

    private void Update()
    {
        if (lifting)
        {
            // While lifting, the weights follow the right hand in x and y but stay at z -45, e.g.
            // a hand at (2, 1.5, -44) puts them at (2, 1.5, -45).
            weights.position = new Vector3(RightHand.position.x, RightHand.position.y, -45);

        }
    }

    void DisableHand()
    {
        GetComponent<LevelTargets>().DisableTarget();

    }
    /// <summary>
    ///  args change Quest excercise
    ///  animation change which animation to play
    /// </summary>
    public void Excercise(string name)
    {


        // The HUD and the camera's vertical wall adjustment stay off for the whole exercise, and
        // ExcerciseDone turns both back on.
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
        switch (name)
        {
            case "Excercise_treadmill":
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.JOGGING);
                FindObjectOfType<SmoothFollow>().target = TreamillCam;
                excercise = 1;
                anim.SetBool(animations[0], true);
                break;
            case "Excercise_weightLift":
                FindObjectOfType<SmoothFollow>().target = WeightCam;
                excercise = 3;

                lifting = true;
                anim.SetBool(animations[2], true);
               
               
                break;
            case "Excercise_Boxing":
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BOXING);
                FindObjectOfType<SmoothFollow>().target = BoxingCam;
                excercise = 4;
                punchingBag.SetBool("Move", true);
                anim.SetBool(animations[3], true);
                break;
            case "Excercise_pushups":
                FindObjectOfType<SmoothFollow>().target = PushupsCam;
                excercise = 2;
                anim.applyRootMotion = true;
                anim.SetBool(animations[1], true);
                break;
        }
        // Each exercise lasts a fixed 15 seconds of scaled game time before the reset runs.
        Invoke("ExcerciseDone", 15);

    }


    void ExcerciseDone()
    {
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        anim.applyRootMotion = false;
        punchingBag.SetBool("Move", false);
        // Clears only the bool that Excercise set, found again from the same code.
        anim.SetBool(animations[excercise - 1], false);
        lifting = false;
        weights.localPosition = initPosWeight;
        FindObjectOfType<PlayerController>().isBusy = false;
        anim.SetFloat("motion", 0);

        FindObjectOfType<SmoothFollow>().target = playerCam;
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        // Counts every completed run. On the fourth, the player is held busy for the 2 seconds
        // until End frees them.
        excerciseDone++;
        if (excerciseDone == 4)
        {
            FindObjectOfType<PlayerController>().isBusy = true;
            Invoke("End", 2);

        }
    }

    void End()
    {
        equipements1.SetActive(true);
        equipements2.SetActive(true);
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
