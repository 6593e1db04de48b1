/*
 * Plays a scripted car sequence. The HUD and minimap are hidden and the player is held busy. After
 * 0.5 seconds, Init starts the engine sound, points the camera at camFollow and starts moving car
 * toward endPoint. At 4.5 seconds, burstTyre switches Update from spinning the tyres to a smoking
 * zigzag. When the car is within 0.2 units of endPoint, the sound stops, and 2 seconds later
 * EndTask restores HUD, minimap, camera and player control and reports the task won.
 */
using UnityEngine;

public class Level4_CarTyreBurst : MonoBehaviour
{
    public Transform endPoint;
    public Transform camFollow;

    public Transform Tyre1, Tyre2, car;

    public ParticleSystem smoke;

    bool move;

    bool zigzag;

    GameObject hud;
	// Use this for initialization
	void Start ()
    {
        GameObject.Find("DadCar").SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        // Found while still active, since GameObject.Find skips inactive objects. It is kept in
        // hud so EndTask can turn it on again.
        hud = GameObject.Find("GamePlayUI");
        hud.SetActive(false);
        SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        Invoke("Init", 0.5f);
        // Targets are hidden at the same moment the tyre bursts.
        Invoke("HideTargets", 4.5f);
        Invoke("burstTyre", 4.5f);
	}

    void HideTargets()
    {
        GetComponent<LevelTargets>().DisableTarget();
    }

    void burstTyre ()
    {
        zigzag = true;
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.TYRESQUEALING);
    }
    void Init()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CARENGINE);
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
        FindObjectOfType<SmoothFollow>().target = camFollow;
        move = true;
        Camera cam = Camera.main;
        // Turns the main camera's GameObject off and on again, which runs its components'
        // OnDisable and OnEnable.
        cam.gameObject.SetActive(false);
        cam.gameObject.SetActive(true);
    }

	// Update is called once per frame
	void Update ()
    {
        if(move)
        {
            // Moves at 5 units per second, e.g. a car 20 units away arrives in about 4 seconds.
            car.position = Vector3.MoveTowards(car.position, endPoint.position, 5 * Time.deltaTime);
            if (Vector3.Distance(car.position, endPoint.position) > 0.2f)
            {
                if (zigzag)
                {
                    // Runs only once, because Tyre1 is then inactive. The car's tilted pose is
                    // therefore set only at the burst.
                    if (Tyre1.gameObject.activeInHierarchy)
                    {
                        Tyre1.gameObject.SetActive(false);
                        car.localEulerAngles = new Vector3(-85, -155, -20);
                    }
                    if (!smoke.isPlaying)
                    {
                        smoke.Play();
                    }
                    float rot = 1.5f;

                    // Random.Range with ints excludes the upper bound, so randum is 0 or 1. The
                    // car yaws 1.5 degrees left or right each frame with equal odds.
                    int randum = Random.Range(0, 2);
                    if (randum < 1)
                    {
                        rot = -rot;

                    }
                    car.rotation = Quaternion.Euler(Vector3.up * rot) * car.rotation;

                }
                else
                {
                    // Before the burst, both tyres spin 3 degrees per frame about world forward.
                    Tyre1.rotation = Quaternion.Euler(Vector3.forward * 3) * Tyre1.rotation;
                    Tyre2.rotation = Quaternion.Euler(Vector3.forward * 3) * Tyre2.rotation;
                }
            }
            else
            {
                SingeltonBase<SoundManager>.Instance.StopLoopedSound();
                // Setting move to false stops Update's block, so EndTask is scheduled only once.
                move = false;
                Invoke("EndTask", 2);
            }
        }
	}

    void EndTask()
    {
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
        hud.SetActive(true);
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
    }
}
