/*
 * Runs an opponent's throw cycle. StartFight schedules ThrowBallInit, which removes the previous
 * ball, starts the throw animation and lowers the collider. MakeSnowBall puts a ball in the hand,
 * and ThrowSnowBall restores the collider, aims at the player, launches and reschedules. The
 * second hit cancels pending throws, reports the knockout to PlayerSnowBall and runs the opponent
 * to RunPos.
 */
using UnityEngine;

/// <summary>
/// Opponent that throws every 4 to 6 seconds, since the integer Range excludes 7, until the
/// player's health drops to 1 or it is knocked out.
/// </summary>
public class SnowBallFight : MonoBehaviour {

    public GameObject snowball;
    public Transform hand,RunPos;
    GameObject snow;
    Vector3 speed;
    PlayerSnowBall player;
    int hit;

    public void StartFight() {
        hit = 0;
        player = GameObject.Find("SnowPlayer").GetComponent<PlayerSnowBall>();
        // Only the magnitude, about 11.2, is used, and the direction comes from the hand.
        speed = new Vector3(0, 5, -10);
        int time = UnityEngine.Random.Range(4, 7);
        Invoke("ThrowBallInit",time);
    }

    void ThrowBallInit() {
        // Destroying the previous ball also runs SnowballScript.OnDestroy, which can flag the
        // player's last ball as missed.
        Destroy(snow);
        GetComponent<Animator>().SetTrigger("ThrowSnowBall");
        GetComponent<BoxCollider>().center = new Vector3(0, -0.2f, 0);
    }

    public void MakeSnowBall() {
        snow = Instantiate(snowball);
        // "CloneBoy" makes SnowballScript arm the ball after 3.5 seconds and keeps it from
        // counting hits on objects named with "Boy".
        snow.name = "CloneBoy";
        snow.transform.parent = hand;
        snow.transform.localPosition = new Vector3(0f, 0f, 0f);


    }

    public void ThrowSnowBall() {
        GetComponent<BoxCollider>().center = new Vector3(0, 0.8f, 0);
        snow.transform.parent = null;
        hand.transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
        Vector3 force = speed.magnitude * hand.forward;
        // The ball gets 4.5 upward against 2 for the player's throw.
        force.y += 4.5f;
        snow.GetComponent<Rigidbody>().useGravity = true;
        snow.GetComponent<Rigidbody>().AddForce(force, ForceMode.Impulse);
        // The next throw is scheduled only while the player has over 1 health and this opponent
        // has fewer than 2 hits.
        if(player.health > 1 && hit < 2){
            int time = UnityEngine.Random.Range(4, 7);
        
            Invoke("ThrowBallInit",time);
        }
    }

    public void SnowballHit() {
        hit++;
        // The first hit only plays Hit, and exactly the second knocks the opponent out.
        if (hit == 2) {
        CancelInvoke("ThrowBallInit");
        GameObject.Find("SnowPlayer").GetComponent<PlayerSnowBall>().EnemyKilled();
        GetComponent<Animator>().SetTrigger("Run");
        GetComponent<UnityEngine.AI.NavMeshAgent>().destination = RunPos.position;
        } else {
            GetComponent<Animator>().SetTrigger("Hit");
        }
    }
}
