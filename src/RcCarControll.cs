/*
 * Drives a remote-control car from on-screen buttons and runs a short race. On `Start` it hides
 * the regular player, lowers the music, and points the follow camera closely at `camFollow`. After
 * 3 seconds the control panel appears, and 1 second later a 59-second countdown begins. Passing
 * the "LapTrack" trigger counts laps. The third pass wins through
 * `QuestSystem.TaskComplete(true)`, and the countdown reaching zero loses with
 * `TaskComplete(false)`. `win` is the only state linking the lap logic to the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class RcCarControll : MonoBehaviour
{

    public GameObject carContCanvas;
    public Transform camFollow;
    public WheelCollider[] wheels;
    public Transform[] wheelMeshes;
    public Text lapText;
    public float acceleration = 1f;
    public float handling = 1f;
    public float frwdTorque = 3f;
    public float steerAngle = 35f;

    public CanvasGroup cg;
    public Text timerText;
    private float torqueValue;
    private float steerValue;
    private Rigidbody rb;
    public int lap;

    private SmoothFollow smoothFollow;
    private GameObject Player;
    private bool win;

    /// <summary>
    /// Set false for 5 seconds after each lap crossing, so one pass through the trigger counts only
    /// once.
    /// </summary>
    bool lapW8 = true;
    /// <summary>
    /// Starts at 59; the first tick shows "00:58".
    /// </summary>
    int time=59;



    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        Player.SetActive(false);

        SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.3f;
        // Hides the first child of the "MenuBar" object for the length of the race.
        GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(false);
        smoothFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>();
        // Switches off the camera's wall-avoidance and moves it in close behind the small car.
        smoothFollow.gameObject.GetComponent<ProtectFromWall>().enabled = false;
        smoothFollow.GetComponent<Camera>().fieldOfView = 60f;
        smoothFollow.target = camFollow;
        smoothFollow.LerpDistance = 0.2f;
        smoothFollow.TargetDistance = 0.2f;
        smoothFollow.height = 0.1f;
        rb = GetComponent<Rigidbody>();

        // After this 3-second delay `Delay` shows the controls, and after one more second the
        // countdown starts.
        Invoke("Delay", 3);

    }


    void Delay()
    {
        cg.alpha = 1;
        cg.interactable = true;
        Invoke("startTimer", 1);
    }
    // Update is called once per frame
    void Update()
    {
        // Race wins over Break and Right wins over Left when both are held, so each axis is -1, 0
        // or 1.
        float throttle;
        if (CrossPlatformInputManager.GetButton("Race"))
        {
            throttle = 1.0f;
        }
        else if (CrossPlatformInputManager.GetButton("Break"))
        {
            throttle = -1.0f;
        }
        else
        {
            throttle = 0f;

        }

        float steering;
        if (CrossPlatformInputManager.GetButton("Right"))
        {
            steering = 1f;
        }
        else if (CrossPlatformInputManager.GetButton("Left"))
        {
            steering = -1f;
        }
        else
        {
            steering = 0;
        }

        if (throttle != 0f)
        {
            // Eases torque toward the target instead of jumping. With `frwdTorque` 3,
            // `acceleration` 1 and a 0.02 s frame, torque goes from 0 to 0.06 in the first frame.
            torqueValue = Mathf.Lerp(torqueValue, throttle * frwdTorque, Time.deltaTime * acceleration);
            // Only wheels 2 and 3 get motor torque; wheels 0 and 1 are the ones steered below.
            wheels[2].motorTorque = torqueValue;
            wheels[3].motorTorque = torqueValue;

        }

        else
        {

            // Only forward torque above 1 eases down. Anything at or below 1, including all
            // reverse torque, drops to 0 as soon as the buttons are released.
            if (torqueValue > 1f)
            {
                torqueValue = Mathf.Lerp(torqueValue, 0, Time.deltaTime * 2f);
            }
            else
            {
                torqueValue = 0;
            }
            wheels[2].motorTorque = torqueValue;
            wheels[3].motorTorque = torqueValue;

        }

        // Spins the wheel meshes by hand in proportion to torque, not wheel speed, so they stop
        // turning as soon as torque reaches 0.
        wheelMeshes[0].Rotate(Vector3.forward * torqueValue * -80f * Time.deltaTime);
        wheelMeshes[1].Rotate(Vector3.forward * torqueValue * -80f * Time.deltaTime);
        wheelMeshes[2].Rotate(Vector3.forward * torqueValue * -80f * Time.deltaTime);
        wheelMeshes[3].Rotate(Vector3.forward * torqueValue * -80f * Time.deltaTime);

        if (steering != 0)
        {
            wheels[0].steerAngle = steerAngle * steering;
            wheels[1].steerAngle = steerAngle * steering;

            if (steering < 0)
            {
                // Mesh yaw is 270 when straight, 240 when turning left and 300 when turning right:
                // a fixed 30-degree tilt, whatever `steerAngle` is.
                wheelMeshes[0].localEulerAngles = new Vector3(0, 240, wheelMeshes[0].localEulerAngles.z);
                wheelMeshes[1].localEulerAngles = new Vector3(0, 240, wheelMeshes[1].localEulerAngles.z);
            }
            else if (steering > 0)
            {
                wheelMeshes[0].localEulerAngles = new Vector3(0, 300, wheelMeshes[0].localEulerAngles.z);
                wheelMeshes[1].localEulerAngles = new Vector3(0, 300, wheelMeshes[1].localEulerAngles.z);
            }
        }
        else
        {
            steerValue = 0;
            wheels[0].steerAngle = 0;
            wheels[1].steerAngle = 0;
            wheelMeshes[0].localEulerAngles = new Vector3(0, 270, wheelMeshes[0].localEulerAngles.z);
            wheelMeshes[1].localEulerAngles = new Vector3(0, 270, wheelMeshes[1].localEulerAngles.z);

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "LapTrack" && lapW8)
        {
            lapW8 = false;
            lap += 1;
            Invoke("LapWait", 5);
            // The third crossing wins. It hides the controls, frees the camera, restores the music
            // volume, and sets `win`, which stops the countdown on its next tick.
            if (lap > 2)
            {
                carContCanvas.SetActive(false);
                smoothFollow.enabled = false;
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.8f;
                FindObjectOfType<QuestSystem>().TaskComplete(true);
                win = true;
                 
            }

            if (lap == 2)
            {
                // Set only on the second crossing; any earlier lap text comes from the scene.
                lapText.text = "Lap: 2" + "/" + "2";
            }
        }
    }

    private void LapWait()
    {
        lapW8 = true;
    }

    void startTimer()
    {
        // Once `win` is set, the tick ends without scheduling another, so the countdown stops.
        if (!win)
        {
            time--;
            // Pads single digits: 12 shows "00:12", but 7 shows "00:07".
            if (time > 9)
            {
                timerText.text = "00:" + time;
            }
            else
            {
                timerText.text = "00:0" + time;
            }


            if (time > 0)
            {
                // Each tick schedules the next, so the timer is a chain of one-second `Invoke`
                // calls.
                Invoke("startTimer", 1);

            }
            else
            {
                SingeltonBase<SoundManager>.Instance.StopLoopedSound();
                carContCanvas.SetActive(false);
                smoothFollow.enabled = false;
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().volume = 0.8f;
                FindObjectOfType<QuestSystem>().TaskComplete(false);



            }
        }
    }

}
