/*
 * Runs a fishing minigame. A click that ray-casts onto the object named "Sea" sends the hook
 * toward the hit point, and the hook turns back on arrival or when Hook catches a fish. Its return
 * to the start point re-arms input, and a fish caught on the way becomes a second child of the
 * hook end, which ResetInput counts and destroys. Eight catches stop the Timer and report a win to
 * QuestSystem after two seconds, while the back button reports a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FishingController : MonoBehaviour
{
    public Transform mainCam;
    public LayerMask lm;
    public Transform hookStartPoint;
    public Transform hookEndPoint;
    public float hookSpeed;
    public Transform hitPosition;
    public Vector3 hookTargetPosition;
    public Text fishCounterText;
    public int fishCaptured;
    public GameObject cg;
    public CanvasGroup canvasGroup;
    public GameObject tutFishing, sea;
    Hook hook;
    RaycastHit hit;
    LineRenderer lr;
    bool moveHook;
    Rigidbody hookRb;
    public float rayDistance = 20f;
    public float hookToleranceDistance = 0.1f;
    bool takeInput = true;
    bool callOnce = true;
    // Start is called before the first frame update
    void Start()
    {
        lr = GetComponent<LineRenderer>();
        hook = hookEndPoint.GetComponent<Hook>();
        hookRb = hookEndPoint.GetComponent<Rigidbody>();
        //when the Project is offline then Take MenuBar Tag Reference 
        if (GameObject.FindGameObjectWithTag("MenuBar"))
        {
            // Hides the first menu bar child, fades out and disables the second, and turns off the
            // population manager.
            Transform menuBar = GameObject.FindGameObjectWithTag("MenuBar").transform;
            menuBar.GetChild(0).gameObject.SetActive(false);
            menuBar.GetChild(1).GetComponent<CanvasGroup>().alpha = 0;
            menuBar.GetChild(1).GetComponent<CanvasGroup>().interactable = false;
            SingletonForScripts<References>.Instance.populationManager.SetActive(false);
        }
        // After six seconds Delay shows cg, starts the Timer with 90 and turns off the References
        // main camera.
        Invoke("Delay", 6);
    }
    void Delay()
    {
        cg.SetActive(true);
        GetComponent<Timer>().startTimer(90);
        if (SingletonForScripts<References>.Instance != null)
            SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        lr.SetPosition(0, hookStartPoint.position);
        lr.SetPosition(1, hookEndPoint.position);
        if (Input.GetMouseButtonDown(0))
        {
            if (takeInput)
            {
                // The click becomes a world point on the camera and is cast along the camera's
                // forward, up to rayDistance, against layers lm only.
                Vector3 clickedPos = mainCam.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
                if (Physics.Raycast(clickedPos, mainCam.forward, out hit, rayDistance, lm))
                {
                    if (hit.transform.name == "Sea")
                    {
                        hitPosition.position = hit.point;
                        hookTargetPosition = hitPosition.position;
                        hookEndPoint.LookAt(hitPosition);
                        // Input stays locked until the hook is back at its start point and
                        // ResetInput runs.
                        takeInput = false;
                        moveHook = true;
                        hookEndPoint.GetChild(0).GetComponent<SpriteRenderer>().flipY = true;
                        tutFishing.SetActive(false);
                        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.FISHINGREELSOUND);
                    }
                }
            }
        }

        // One distance check serves both legs: reaching the sea target switches the target to the
        // start point, and reaching the start point while it is the target resets.
        if (Vector3.Distance(hookEndPoint.position, hookTargetPosition) < hookToleranceDistance)
        {
            // Equality holds because the target was copied from hookStartPoint.position, either
            // below or by Hook.
            if (hookTargetPosition == hookStartPoint.position)
            {
                ResetInput();
            }
            else
            {
                hookTargetPosition = hookStartPoint.position;
                hookEndPoint.LookAt(hookStartPoint);
                hookEndPoint.GetChild(0).GetComponent<SpriteRenderer>().flipY = false;
                // With the collider off, the returning hook cannot catch a fish.
                hookEndPoint.GetComponent<SphereCollider>().enabled = false;
            }
        }
    }
    void FixedUpdate()
    {
        if (moveHook)
        {
            // The direction comes from the last LookAt call, so the hook follows whichever target
            // was set most recently.
            hookRb.MovePosition(hookEndPoint.position + hookEndPoint.forward * hookSpeed);
        }
    }
    void ResetInput()
    {
        moveHook = false;
        takeInput = true;

        hook.hookOnce = true;
        hookEndPoint.position = hookStartPoint.position;
        hookEndPoint.rotation = hookStartPoint.rotation;
        // Child 0 is the hook sprite, so a second child is the fish copy that
        // FishMover.CaptureFish parented here.
        if (hookEndPoint.childCount > 1)
        {
            fishCaptured++;
            fishCounterText.text = string.Format("Fish Captured: {0}/8", fishCaptured);
            Destroy(hookEndPoint.GetChild(1).gameObject);
            if (fishCaptured >= 8)
            {
                StartCoroutine(WinLose(true));
                GetComponent<Timer>().stop = true;
            }
        }
        hookEndPoint.GetComponent<SphereCollider>().enabled = true;
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();

    }
    IEnumerator WinLose(bool win, float time = 2f)
    {
        yield return new WaitForSeconds(time);
        // A win and a back click can start two coroutines, and only the first to resume reports to
        // the quest and restores the camera.
        if (callOnce)
        {
            callOnce = false;
            sea.SetActive(false);
            SingeltonBase<SoundManager>.Instance.StopLoopedSound();
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            if (win)
            {
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            }
            else
            {
                FindObjectOfType<QuestSystem>().TaskComplete(false);
            }
            if (SingletonForScripts<References>.Instance != null)
                SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = true;

        }
    }

    public void OnBackBtnClick()
    {
        StartCoroutine(WinLose(false, 0));
    }

}
