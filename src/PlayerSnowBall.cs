/*
 * Drives the player's side of a snowball fight. StartPlayerFight must run first: it caches the
 * health bar, the counter text and the player's Animator, and sets 6 health and 12 snowballs.
 * Update maps P to duck and O to throw, and turns the player with the horizontal axis while
 * keeping it near this object's rotation. A throw spawns a ball in the right hand, and
 * PlayerThrowSnowBall launches it. SnowballScript reports hits and lost balls, and SnowBallFight
 * reports knocked-out opponents. isEnd lets only one of a win or a loss reach the quest system.
 */
using UnityEngine;

public class PlayerSnowBall : MonoBehaviour {
    Animator playerAnimator;
    public int health;
    public BoxCollider playercollider;
    UnityEngine.UI.Image bar;
    UnityEngine.UI.Text snowballsCount;
    public int snowballLeft;
    bool isDuck, isThrowing;
    public GameObject snowball;
    Vector3 speed = new Vector3(0, 5, -10);
    GameObject snow;
    /// <summary>
    /// This is the number of opponents still standing, and EnemyKilled counts it down.
    /// </summary>
    public int enemy = 3;
    Quaternion old;
    bool isEnd = false;
    public bool LastBallMissed = false;

    public void StartPlayerFight() {
        // old holds the last accepted rotation, which Update restores when a turn goes too far.
        old = GameObject.FindGameObjectWithTag("Player").transform.rotation;         
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, true);
        bar = GameObject.Find("FillBarFlies").GetComponent<UnityEngine.UI.Image>();
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snowballs, true);
        snowballsCount = GameObject.FindGameObjectWithTag("SnowballCount").GetComponent<UnityEngine.UI.Text>();
        health = 6;
        snowballLeft = 12;
        snowballsCount.text = snowballLeft.ToString();
        bar.fillAmount = 1;
        playerAnimator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        isDuck = false;
        FindObjectOfType<PlayerController>().isBusy = false;
    }

    private void Update() {
        if(Input.GetKeyDown("p")) {
            DuckPressedDown();
        }
        if(Input.GetKeyUp("p")) {
            DuckPressedUp();
        }
        if(Input.GetKeyDown("o")) {
            ThrowBallPressed();
        }

        // With no balls left and opponents remaining, this pushes the count to -1, so the branch
        // runs once. The throw check still needs a count above 0.
        if(snowballLeft == 0 && enemy > 0) {
            snowballLeft--;
        }

        // SnowballScript.OnDestroy raises this flag, and clearing it at once schedules only one
        // loss.
        if(LastBallMissed) {
            LastBallMissed = false;
            Invoke("EndTaskLost", 2f);
        }
        float yaw = GameObject.FindGameObjectWithTag("Player").transform.localEulerAngles.y + Input.GetAxis("Horizontal") * 1.5f;
        // The yaw is kept in whole degrees, so an axis value under one third adds under half a
        // degree and is rounded away.
        yaw = Mathf.Round(yaw);
        GameObject.FindGameObjectWithTag("Player").transform.localEulerAngles = new Vector3(0f, yaw, 0f);
        // A turn that leaves the player more than 40 degrees from this object is undone by
        // restoring the previous rotation.
        if(Quaternion.Angle(GameObject.FindGameObjectWithTag("Player").transform.rotation, transform.rotation) > 40) {
            GameObject.FindGameObjectWithTag("Player").transform.rotation = old;
        }
        old = GameObject.FindGameObjectWithTag("Player").transform.rotation;

    }
    public void DuckPressedDown() {
        if(SingletonForScripts<TutorialManager>.Instance.DuckTutorial.activeInHierarchy) {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.duckTutorial, false);
        }
        playerAnimator.SetBool("duck", true);
        // Ducking lowers the centre of both this collider and the player collider to y -0.2, and
        // isDuck also blocks damage in SnowballHit.
        GetComponent<BoxCollider>().center = new Vector3(0f, -0.2f, 0f);
        playercollider.center = new Vector3(0f, -0.2f, 0f);
        isDuck = true;
    }
    public void DuckPressedUp() {
        playerAnimator.SetBool("duck", false);
        isDuck = false;
        GetComponent<BoxCollider>().center = new Vector3(0f, 0.8f, 0f);
        playercollider.center = new Vector3(0f, 0.8f, 0f);
    }
    public void ThrowBallPressed() {
        if(SingletonForScripts<TutorialManager>.Instance.ThrowBallTutorial.activeInHierarchy) {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.throwBallTutorial, false);
        }
        // isThrowing blocks a new throw until PlayerThrowSnowBall releases the current ball.
        if(!isThrowing && snowballLeft > 0) {
            playerAnimator.SetTrigger("ThrowSnowBall");
            isThrowing = true;
            snowballLeft--;
            snowballsCount.text = snowballLeft.ToString();
            snow = Instantiate(snowball);
            // SnowballScript reads "Clone" and "Player" in this name to pick a 1-second arming
            // delay and to decide whom the ball can hit.
            snow.name = "ClonePlayer";
            snow.transform.parent = GameObject.FindGameObjectWithTag("Player").GetComponent<HandPosition>().RightHand;
            snow.transform.localPosition = new Vector3(0.015f, 0.103f, -0.03f);
        }
    }

   void EndTaskWon() {
        if(!isEnd) {
            isEnd = true;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }      
    }

    public void EndTaskLost() {
        if(!isEnd) {
            isEnd = true;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete(false);
        }     
    }

    public void PlayerThrowSnowBall() {
        // This needs the ball made by ThrowBallPressed. Unparenting it also lets SnowballScript
        // react to triggers.
        snow.transform.parent = null;
        // Keeps the magnitude, about 11.2, and redirects it along the player's facing, then adds 2
        // upward.
        Vector3 force = speed.magnitude * GameObject.FindGameObjectWithTag("Player").transform.forward;
        force.y += 2;
        snow.GetComponent<Rigidbody>().useGravity = true;
        snow.GetComponent<Rigidbody>().AddForce(force, ForceMode.Impulse);
        isThrowing = false;
    }

    public void SnowballHit() {
        // Ducking or zero health ignores the hit, so health never goes below 0.
        if(!isDuck && health > 0) {
            health--;
            // The bar shows health out of the 6 it starts with.
            bar.fillAmount = health / 6f;
            // Reaching 0 schedules the loss two seconds later, and isEnd stops a second report.
            if(health == 0) {
                Invoke("EndTaskLost", 2f);
            }
        }
    }

    public void EnemyKilled() {
        // The third knockout schedules the win after 2 seconds.
        enemy--;
        if(enemy == 0) {
            Invoke("EndTaskWon", 2f);
        }
    }
}
