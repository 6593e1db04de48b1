/*
 * Runs a four-hole golf mini-game. Start hides shared HUD and managers and mutes music, then
 * SetupPlayer places the player at the current hole, hands over the club and starts a looping
 * power meter. Chip stops the meter and starts a six-second PotFailCheck, and AddForceToBall
 * launches the ball scaled by the meter fill. BallBehavior calls OnBallPot, which cancels that
 * check, advances index and sets up the next hole through ResetPlayerPosition. A fourth pot wins
 * the task, and running out of tries on any hole loses it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TSM.ITS;

public class MiniGolf : MonoBehaviour
{
    /// <summary>
    /// Per-hole settings: launch forces, player and ball start transforms, the ball, a camera
    /// target, a potted flag and a tries counter that defaults to 3.
    /// </summary>
    [System.Serializable]
    public class GolfData
    {
        public float forwardForceValue;
        public float upwardForceValue;
        public Transform playerPosition;
        public Transform ballPosition;
        public GameObject golfBall;
        public bool isPot;
        public Transform camTarget;
        public int triesRemaining = 3;

    }
    public GameObject golfBall, golfStick, potTextOverlay, canvas;
    public GolfData[] data;
    /// <summary>
    /// Current hole in data. It also picks the praise line, and it reaches 4 when the game is won.
    /// </summary>
    public int index;
    public Image filler;
    public Text potText, triesRemainingText;
    public AudioClip golfBgMusic;

    private bool startFiller;
    private float fillerForceOffset = 0.1f;
    string[] onPotText = { "GREAT SHOT!", "YOU ARE THE MAN!", "AMAZING SHOT!", "YOU PLAY LIKE A PRO!" };
    string[] onMissText = { "OOPS! YOU MISSED.", "TRY AGAIN!", "ONE MORE TIME!", "I KNOW YOU'LL DO IT.", "Better luck next time!" };

    void Start()
    {
        Invoke("SetupPlayer", 0.4f);
        Invoke("ShowCanvas", 4f);
        References.Instance.CT1.GetComponent<CanvasGroup>().alpha = 0;
        References.Instance.CT1.GetComponent<CanvasGroup>().interactable = false;
        References.Instance.CT1.GetComponent<CanvasGroup>().blocksRaycasts = false;
        References.Instance.CT2.GetComponent<CanvasGroup>().alpha = 0;
        References.Instance.CT2.GetComponent<CanvasGroup>().interactable = false;
        References.Instance.CT2.GetComponent<CanvasGroup>().blocksRaycasts = false;
        References.Instance.populationManager.SetActive(false);
        References.Instance.itsManager.SetActive(false);
        References.Instance.runButton.SetActive(false);
        References.Instance.MiniMapUI.GetComponent<CanvasGroup>().alpha = 0;
        SoundManager.Instance.gameObject.GetComponent<AudioSource>().mute = true;
    }

    void ShowCanvas()
    {
        canvas.SetActive(true);
    }

    void FixedUpdate()
    {
        if (startFiller)
        {
            // The meter rises 0.005 per physics step and wraps to 0 when full. At Unity's default
            // 0.02 s fixed step, one sweep takes 200 steps, about four seconds.
            filler.fillAmount += 0.005f;
            if (filler.fillAmount >= 1)
                filler.fillAmount = 0;
        }
    }

    void SetupPlayer()
    {
        References.Instance.player.GetComponent<Animator>().SetBool("GolfPose", true);
        References.Instance.player.GetComponent<InteractionManager>().ToPickUp = golfStick;
        References.Instance.player.GetComponent<HandPosition>().PickInHand();
        References.Instance.player.transform.position = data[index].playerPosition.position;
        References.Instance.player.transform.eulerAngles = data[index].playerPosition.eulerAngles;
        References.Instance.ShowHideButton(ButtonType.UseButton, true);
        References.Instance.player.GetComponent<InteractionManager>().ToUse = data[index].golfBall;
        startFiller = true;
        if (Camera.main)
        {
            Camera.main.GetComponent<SmoothFollow>().target = data[index].camTarget;
            Camera.main.GetComponent<SmoothFollow>().LerpDistance = 2f;
            Camera.main.GetComponent<SmoothFollow>().height = 1f;
            Camera.main.GetComponent<SmoothFollow>().heightDamping = 8f;
            StartCoroutine(EnableAndDisableDamping(2f));
        }

        SoundManager.Instance.gameObject.GetComponent<AudioSource>().clip = golfBgMusic;
        SoundManager.Instance.gameObject.GetComponent<AudioSource>().mute = false;
        SoundManager.Instance.gameObject.GetComponent<AudioSource>().Play();

        if (GameObject.Find("TrafficCarsContainer"))
            GameObject.Find("TrafficCarsContainer").SetActive(false);
    }

    /// <summary>
    /// For the given seconds the camera uses rotation damping 5 with ball off, then switches to
    /// damping 0 with ball on. It runs after each retarget to a hole's camera target.
    /// </summary>
    IEnumerator EnableAndDisableDamping(float time)
    {
        Camera.main.GetComponent<SmoothFollow>().rotationDamping = 5f;
        Camera.main.GetComponent<SmoothFollow>().ball = false;
        yield return new WaitForSeconds(time);
        Camera.main.GetComponent<SmoothFollow>().rotationDamping = 0f;
        Camera.main.GetComponent<SmoothFollow>().ball = true;
    }

    public void Chip()
    {
        References.Instance.player.GetComponent<Animator>().SetTrigger("GolfChip");
        startFiller = false;
        // The coroutine is started by name so OnBallPot can cancel it with
        // StopCoroutine("PotFailCheck"), which only stops coroutines started by string.
        StartCoroutine("PotFailCheck");
    }

    public void AddForceToBall()
    {
        // Power bands: fill below 0.4 gives half force, 0.4 to 0.75 gives full force, and above
        // 0.75 gives 1.2 times. A fill of exactly 0.75 passes the first test and gets 1.0.
        if(filler.fillAmount >= 0.4f && filler.fillAmount <= 0.75f)
            fillerForceOffset = 1f;
        else if(filler.fillAmount >= 0.75f)
            fillerForceOffset = 1.2f;
        else
           fillerForceOffset = 0.5f;
        
        // The impulse is (forward * forwardForceValue + up * upwardForceValue) * multiplier in the
        // ball's own axes. The camera then follows the ball.
        data[index].golfBall.GetComponent<Rigidbody>().AddForce((data[index].golfBall.transform.forward * data[index].forwardForceValue + data[index].golfBall.transform.up * data[index].upwardForceValue) * fillerForceOffset,ForceMode.Impulse);
        Camera.main.GetComponent<SmoothFollow>().target = data[index].golfBall.transform;
        SoundManager.Instance.PlaySound(GameManager.SoundState.GOLFHITSOUND);

    }

    public void OnBallPot()
    {   
        // Cancelling the pending fail check first means a pot is never also counted as a miss.
        StopCoroutine("PotFailCheck");
        data[index].isPot = true;
        // The praise line is read before index advances, so the first hole shows the first line.
        potText.text = onPotText[index];
        potTextOverlay.SetActive(true);
        Invoke("Disabletext", 2.5f);
        // Advancing index before ResetPlayerPosition's 2.5-second wait lets that coroutine place
        // the player at the next hole.
        index++;
        StartCoroutine("ResetPlayerPosition");
    }
    
    IEnumerator ResetPlayerPosition()
    {
        yield return new WaitForSeconds(2.5f);

        // After the fourth pot, index is 4. The game plays the victory animation, reports the win
        // and hides the canvas instead of reading a fifth hole.
        if (index >= 4)
        {
            References.Instance.player.GetComponent<Animator>().SetTrigger("GolfVictory");
            QuestSystem.Instance.TaskComplete(true);
            canvas.SetActive(false);
            yield break;
        }

        References.Instance.player.transform.position = data[index].playerPosition.position;
        References.Instance.player.transform.eulerAngles = data[index].playerPosition.eulerAngles;
        References.Instance.ShowHideButton(ButtonType.UseButton, true);
        filler.fillAmount = 0;
        startFiller = true;
        triesRemainingText.text = "Tries Remaining : " + data[index].triesRemaining;

        if (Camera.main)
        {
            Camera.main.GetComponent<SmoothFollow>().target = data[index].camTarget;
            StartCoroutine(EnableAndDisableDamping(2f));
        }
    }

    void Disabletext()
    {
        potTextOverlay.SetActive(false);
    }

    IEnumerator PotFailCheck()
    {
        yield return new WaitForSeconds(6f);
        // Six seconds after the chip, an unpotted ball costs the current hole a try. The index < 4
        // test stops this from reading past the last hole.
        if(index < 4 && !data[index].isPot)
        {
            data[index].triesRemaining--;
            triesRemainingText.text = "Tries Remaining : " + data[index].triesRemaining;
            // From the default 3 tries, the third miss reaches 0 and fails the task with the last
            // miss line. Earlier misses pick one of the first four lines, since the integer
            // Random.Range excludes its upper bound.
            if (data[index].triesRemaining <= 0)
            {
                potText.text = onMissText[4];
                potTextOverlay.SetActive(true);
                Invoke("Disabletext", 2.5f);
                QuestSystem.Instance.TaskComplete(false);
            }
            else
            {
                int randomNo = Random.Range(0, 4);
                potText.text = onMissText[randomNo];
                potTextOverlay.SetActive(true);
                Invoke("Disabletext", 2.5f);
                // After the message, the ball's motion is zeroed and it goes back to its start
                // transform. The camera is retargeted and the meter restarted for another swing.
                yield return new WaitForSeconds(2.5f);
                data[index].golfBall.GetComponent<Rigidbody>().velocity = Vector3.zero;
                data[index].golfBall.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                data[index].golfBall.transform.localPosition = data[index].ballPosition.transform.localPosition;
                data[index].golfBall.transform.localEulerAngles = data[index].ballPosition.transform.localEulerAngles;
                Camera.main.GetComponent<SmoothFollow>().target = data[index].camTarget;
                filler.fillAmount = 0;
                startFiller = true;
                References.Instance.ShowHideButton(ButtonType.UseButton, true);
            }
        }
    }
}
