/*
 * A thrown snowball arms its SphereCollider after a delay, and only when its name contains
 * "Clone". While parented to a hand it ignores triggers. A free ball hitting the player or an
 * opponent reports the hit, swaps its first child for the particle effect, plays a sound and is
 * destroyed after 2 seconds. Anything named with "Noman" destroys it at once.
 */
using UnityEngine;

public class SnowballScript : MonoBehaviour {

    public GameObject particle;
    bool isCollided;
    void Start(){
        // A name containing "Player" arms the ball after 1 second, and any other name after 3.5
        // seconds.
        if(gameObject.name.Contains("Player")) 
            Invoke("Ball",1);
        else
            Invoke("Ball",3.5f);
    }

    void Ball(){
        if(gameObject.name.Contains("Clone"))
            GetComponent<SphereCollider>().enabled = true;

    }

    void OnTriggerEnter(Collider other) {
        // A ball still held in a hand ignores every trigger.
        if(transform.parent != null)
            return;
        // The player's own balls are named with "Player" and can never hurt the player.
        if(other.gameObject.name == "SnowPlayer" && !gameObject.name.Contains("Player")){
            GameObject.Find("SnowPlayer").GetComponent<PlayerSnowBall>().SnowballHit();
            transform.GetChild(0).gameObject.SetActive(false);
            particle.SetActive(true);
            Destroy(gameObject, 2);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("Hit");
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SNOWBALLHIT);
        } else if(other.gameObject.name.Contains("Boy") && !gameObject.name.Contains("Boy")) {
            // The opponent is notified only if it has a SnowBallFight component, but the ball
            // bursts either way.
            if(other.GetComponent<SnowBallFight>())
                other.GetComponent<SnowBallFight>().SnowballHit();
            transform.GetChild(0).gameObject.SetActive(false);
            particle.SetActive(true);
            Destroy(gameObject,2);           
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SNOWBALLHIT);
        }
        else if(other.gameObject.name.Contains("Noman")) {
            Destroy(gameObject);
        }
    }

    void OnDestroy() {
        // This runs for any ball, opponent balls included. Example: the 12th ball knocks out the
        // last opponent, so enemy is 0 before the 2-second destroy and nothing is flagged. A miss
        // instead leaves enemy above 0, which flags a loss.
        if(FindObjectOfType<PlayerSnowBall>() && FindObjectOfType<PlayerSnowBall>().snowballLeft <= 0 && FindObjectOfType<PlayerSnowBall>().enemy > 0) {
            FindObjectOfType<PlayerSnowBall>().LastBallMissed = true;
        }
    }
}
