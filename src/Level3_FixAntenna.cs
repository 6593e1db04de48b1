/*
 * Runs an antenna-fixing level across two calls of PlayerReached. The first call climbs the player
 * to AntennaPos with root motion and switches to the antenna camera. The second sets hand IK on
 * the left and right handles and shows the rotate UI. While a rotate button is held, Update turns
 * the antenna 0.5 degrees per frame and shows its angle to AntennaTarget as a signal bar. Past
 * 0.96 it stops input and schedules End, which shows the TV image and starts the climb down; 8
 * seconds later EndTask restores the camera and objective and reports the task won.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3_FixAntenna : MonoBehaviour
{

    Transform Camfollow;
    public Transform AntennaCam, AntennaPos, Antenna, AntennaTarget, left, right, startPos;
    public GameObject TVImage;
    /// <summary>
    /// reached sends the first PlayerReached call into the climb-up branch and every later call
    /// into the alignment branch.
    /// </summary>
    bool reached;
    Text signals;

    bool rotatingLeft, rotatingRight;

    // Use this for initialization
    void Start()
    {
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(startPos);
        Camfollow = GameObject.Find("CameraFollow").transform;
        FindObjectOfType<SmoothFollow>().target = Camfollow;
    }

    public void PlayerReached()
    {
        if (!reached)
        {

            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

            GetComponent<LevelTargets>().DisableTarget();

            // The walk and run buttons and the objective panel are hidden while climbing. EndTask
            // shows the objective again.
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);
            SingletonForScripts<ObjectiveManager>.Instance.Objective.SetActive(false);

            reached = true;

            GameObject.FindWithTag("Player").GetComponent<CharacterController>().enabled = false;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;

            GameObject.FindWithTag("Player").transform.position = AntennaPos.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = AntennaPos.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().applyRootMotion = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("Climb", true);
            // Tilts the player 6 degrees about x for the climb, keeping y and z. The second branch
            // and End set x to 0 and 6 again.
            GameObject.FindWithTag("Player").transform.eulerAngles = new Vector3(6, GameObject.FindWithTag("Player").transform.eulerAngles.y, GameObject.FindWithTag("Player").transform.eulerAngles.z);

            GameObject.FindWithTag("Player").transform.Find("CameraHit").gameObject.SetActive(false);

            FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
            FindObjectOfType<SmoothFollow>().target = AntennaCam;
            FindObjectOfType<SmoothFollow>().LerpDistance = 2;
        }
        else
        {

            GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("Climb", false);
            GameObject.FindWithTag("Player").GetComponent<Animator>().applyRootMotion = false;
            GameObject.FindWithTag("Player").transform.eulerAngles = new Vector3(0, GameObject.FindWithTag("Player").transform.eulerAngles.y, GameObject.FindWithTag("Player").transform.eulerAngles.z);

            FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
            FindObjectOfType<SmoothFollow>().target = Camfollow;
            FindObjectOfType<SmoothFollow>().distance = 5;
          


            // Both hands target the handle transforms with IK active and weight 0.
            FindObjectOfType<CharacterIK>().Hand_Target_L = left;
            FindObjectOfType<CharacterIK>().Hand_Target_R = right;
            FindObjectOfType<CharacterIK>().LevelNo = 3;
            FindObjectOfType<CharacterIK>().weight = 0;
            FindObjectOfType<CharacterIK>().isActiveIK = true;
            SingletonForScripts<References>.Instance.AntennaUI.SetActive(true);
            SingletonForScripts<References>.Instance.AntennaTutorial.SetActive(true);

            // Vector3.Angle returns 0 to 180 degrees, so dividing by 180 gives a 0 to 1 fill, e.g.
            // 90 degrees shows 0.5.
            float angle = Vector3.Angle(Antenna.forward, AntennaTarget.forward);

            SingletonForScripts<References>.Instance.SignalFillImage.fillAmount = angle / 180;
        }
    }

    public void OnLeftButtonClicked(bool held)
    {
        // The first press of either button hides the tutorial. Later presses find it already
        // inactive.
        if (SingletonForScripts<References>.Instance.AntennaTutorial.activeInHierarchy)
        {
            SingletonForScripts<References>.Instance.AntennaTutorial.SetActive(false);
        }
        // held is true on press and false on release, so rotation and the looped sound last only
        // while the button is down.
        rotatingLeft = held;
        if (held)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.ROTATEANTENNA);
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        }
    }

    public void OnRightButtonClicked(bool held)
    {
        if (SingletonForScripts<References>.Instance.AntennaTutorial.activeInHierarchy)
        {
            SingletonForScripts<References>.Instance.AntennaTutorial.SetActive(false);
        }
        rotatingRight = held;
        if (held)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.ROTATEANTENNA);
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (rotatingLeft)
        {
            // The step is per frame, so the turning speed follows the frame rate, e.g. 60 fps
            // gives 30 degrees per second.
            Antenna.eulerAngles += new Vector3(0, -0.5f, 0);

            float angle = Vector3.Angle(Antenna.forward, AntennaTarget.forward);

            float fillamount = angle / 180;

            SingletonForScripts<References>.Instance.SignalFillImage.fillAmount = fillamount;

            // Fill above 0.96 means an angle above 172.8 degrees, so the antenna must face almost
            // opposite AntennaTarget.forward. Starting from 90 degrees, that takes at least (172.8
            // - 90) / 0.5 ≈ 166 frames of turning.
            if (fillamount > 0.96f)
            {
                SingeltonBase<SoundManager>.Instance.StopLoopedSound();
                // Clearing the flag stops further rotation from this button, so End is scheduled
                // once per crossing.
                rotatingLeft = false;
                SingletonForScripts<References>.Instance.AntennaUI.SetActive(false);
                Invoke("End", 2.5f);
            }

        }

        if (rotatingRight)
        {
            // Mirrors the left branch with +0.5 degrees. Changes to the step or the threshold
            // belong in both branches.
            Antenna.eulerAngles += new Vector3(0, 0.5f, 0);

            float angle = Vector3.Angle(Antenna.forward, AntennaTarget.forward);

            float fillamount = angle / 180;

            SingletonForScripts<References>.Instance.SignalFillImage.fillAmount = fillamount;

            if (fillamount > 0.96f)
            {
                SingeltonBase<SoundManager>.Instance.StopLoopedSound();
                rotatingRight = false;
                SingletonForScripts<References>.Instance.AntennaUI.SetActive(false);
                Invoke("End", 2.5f);
            }

        }
    }

    void End()
    {
        TVImage.SetActive(true);
        FindObjectOfType<CharacterIK>().isActiveIK = false;
        // The camera moves back to AntennaCam and the player tilts 6 degrees again for the
        // root-motion climb down.
        FindObjectOfType<SmoothFollow>().target = AntennaCam;
        FindObjectOfType<SmoothFollow>().LerpDistance = 2;
        GameObject.FindWithTag("Player").transform.eulerAngles = new Vector3(6, GameObject.FindWithTag("Player").transform.eulerAngles.y, GameObject.FindWithTag("Player").transform.eulerAngles.z);
        GameObject.FindWithTag("Player").GetComponent<Animator>().applyRootMotion = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("ClimbDown", true);
        // EndTask clears ClimbDown and root motion 8 seconds later, so the climb-down plays for
        // that long.
        Invoke("EndTask", 8);
    }

    void EndTask()
    {
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        SingletonForScripts<ObjectiveManager>.Instance.Objective.SetActive(true);
        GameObject.FindWithTag("Player").GetComponent<Animator>().applyRootMotion = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("ClimbDown", false);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
