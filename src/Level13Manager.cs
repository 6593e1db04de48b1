/*
 * Runs the bird level as a chain of pick-ups and drops reported through OnItemPicked and
 * OnItemDropped. Picking up the bird feeder makes the girl follow GirlFollowPoint on the NavMesh
 * from Update. Dropping it stops her at girlPos and brings out the water bottle or, when there is
 * no bottle, the bowl. Picking up the bottle shows the bowl three seconds later. Dropping the bowl
 * moves the camera and player and sends the bird toward the feeder, and Update ends the task four
 * seconds after the bird arrives.
 */
using UnityEngine;

public class Level13Manager : MonoBehaviour
{


    Transform girlFollow;
    public GameObject dropGlow;
    public GameObject bottle;
    public GameObject bowl;
    public BoxCollider bowlCol;
    public Animator Dad;
    public Animator Mom;
    public GameObject Girl;
    bool move;
    bool birdFlying;
    public Transform birdCam;
    public Transform girlPos;
    public Transform boyPos;
    public GameObject bird;
    public Transform BirdFeeder;
    // Use this for initialization
    void Start()
    {
        Dad.SetTrigger("Clap");
        Mom.SetTrigger("Read");
        // Looked up by name, so the scene needs an object called "GirlFollowPoint".
        girlFollow = GameObject.Find("GirlFollowPoint").transform;
        print(girlFollow.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            // The destination is refreshed every frame, so the girl keeps tracking the point as it
            // moves.
            Girl.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(girlFollow.position);
            // Within half a unit she stops the walk animation; further away it plays.
            if (Vector3.Distance(girlFollow.position, Girl.transform.position) <= 0.5f)
            {
                Girl.GetComponent<Animator>().SetBool("Walk", false);

            }
            else
            {
                Girl.GetComponent<Animator>().SetBool("Walk", true);
            }
        }
        if(birdFlying && Vector3.Distance(bird.transform.position, BirdFeeder.position) > 0.15f)
        {
            // Moves a fixed 0.05 units per frame, so speed depends on frame rate: a 1.5 unit gap
            // takes 30 frames.
            bird.transform.position = Vector3.MoveTowards(bird.transform.position, BirdFeeder.position, 0.05f);
        }
        else if(birdFlying && Vector3.Distance(bird.transform.position, BirdFeeder.position) < 0.15f)
        {
            bird.GetComponent<Animator>().SetTrigger("Fly");
            birdFlying = false;
            Invoke("End",4);
        }
    }
    void initBowl()
    {
        bowl.SetActive(true);
        bowlCol.enabled = true;
    }
    void MoveGirl()
    {
        move = true;
    }

    public void OnItemPicked(string name)
    {
        switch (name)
        {
            case "BirdFeeder":
                dropGlow.SetActive(true);
                Girl.GetComponent<Animator>().SetBool("Walk", true);
                // The walk animation starts at once, but following begins only after two seconds.
                Invoke("MoveGirl", 2);
                break;
            case "WaterBottle":
                Invoke("initBowl", 3);
                break;
            case "WaterBowl":
                dropGlow.SetActive(true);
                break;
        }
    }
    public void OnItemDropped(string name)
    {
        switch (name)
        {
            case "BirdFeeder":
                dropGlow.SetActive(false);
                // Unity's object test is false for a destroyed or unset bottle, and in that case
                // the bowl is shown at once.
                if (bottle)
                {
                    bottle.SetActive(true);
                }
                else
                {
                    initBowl();
                }
                Girl.GetComponent<Animator>().SetBool("Walk", false);
                // Disabling the agent stops path following before she is placed at girlPos.
                Girl.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                move = false;
                Girl.transform.position = girlPos.position;
                Girl.transform.rotation = girlPos.rotation;
                break;
            case "WaterBowl":
                dropGlow.SetActive(false);
                // The follow camera switches to birdCam, and the player is frozen at boyPos for
                // the bird's flight.
                FindObjectOfType<SmoothFollow>().target = birdCam;
                FindObjectOfType<PlayerController>().isBusy = true;
                FindObjectOfType<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
                GameObject.FindWithTag("Player").transform.position = boyPos.position;
                GameObject.FindWithTag("Player").transform.localEulerAngles = boyPos.localEulerAngles;
                bird.GetComponent<Animator>().SetTrigger("Fly");
                birdFlying = true;
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BIRD);
                break;
        }
    }


    void End()
    {

        // Stops the looped sound before freeing the player and reporting success.
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
