/*
 * Runs a jogging level as a chain of triggers and delays. Asking the neighbor starts jogging after
 * 2.5 seconds, and from then on Update makes the neighbor chase GirlFollowPoint. Reaching ParkPos
 * waits fifteen seconds before pointing to the coffee spot. Reaching CoffeePos hides the neighbor
 * and plays a coffee scene for ten seconds, and reaching EndPos completes the task three seconds
 * later. hud is cached so the coffee scene can restore it.
 */
using UnityEngine;
using UnityEngine.AI;

public class level8_Jogging : MonoBehaviour {
    public GameObject neighbor;
    /// <summary>
    /// Index 1 is the park target, 2 the coffee target and 0 the end target, activated in that
    /// order by the flow.
    /// </summary>
    public GameObject[] ReachPoint;
    public GameObject coffeeScene;
    public GameObject coffeeDad;
    public Transform coffeeCam;
    public Transform coffeePos;
    private Transform GirlFollowPoint;
    private bool jogging;
    public Material joggingTexure;

    private GameObject hud;
	// Use this for initialization
	void Start () {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);
        GameObject.Find("DadCar").SetActive(false);

        GirlFollowPoint = GameObject.Find("GirlFollowPoint").transform;
        // Swaps the material on the player's man child to the jogging look for this level.
        GameObject.FindGameObjectWithTag("Player").transform.Find("man").GetComponent<Renderer>().material = joggingTexure;
	}
	
	// Update is called once per frame
	void Update () {
        if (jogging)
        {
            neighbor.GetComponent<NavMeshAgent>().SetDestination(GirlFollowPoint.position);

            // Inside 0.2 units the neighbor stops running; the GetBool check avoids setting Run
            // again every frame.
            if (Vector3.Distance(neighbor.transform.position, GirlFollowPoint.position) < 0.2f)
            {
                neighbor.GetComponent<Animator>().SetBool("Run", false);
            }
            else
            {
                if (!neighbor.GetComponent<Animator>().GetBool("Run"))
                {
                    neighbor.GetComponent<Animator>().SetBool("Run", true);

                }
            }
        }
	}
    public void OnNeighborAsked()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        FindObjectOfType<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        neighbor.tag = "Untagged";
        neighbor.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey, Let's go for jogging!", 3f);
        Invoke("StartJogging", 2.5f);
    }
    private void StartJogging()
    {
        FindObjectOfType<PlayerController>().isBusy = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, " ", 3f);
        neighbor.GetComponent<NavMeshAgent>().SetDestination(GirlFollowPoint.position);
        jogging = true;
        ReachPoint[1].SetActive(true);
    }
    public void EndTask(string name)
    {
        
        // Every reached target advances the objective, including unmatched names, before the name
        // is checked.
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        if (name == "EndPos")
        {
            ReachPoint[0].SetActive(false);
            // EndPos freezes the player for three seconds, until End releases them and completes
            // the task.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("End", 3f);

        }
        else if (name == "ParkPos")
        {
            ReachPoint[1].SetActive(false);
            GetComponent<LevelTargets>().DisableTarget();
            // Fifteen seconds after the park is reached, GoForCoffee re-enables targets and shows
            // the coffee point.
            Invoke("GoForCoffee", 15f);
        }
        else if (name == "CoffeePos")
        {
            // Clearing jogging stops Update from steering the neighbor before the neighbor is
            // deactivated.
            jogging = false;
            neighbor.SetActive(false);
            ReachPoint[2].SetActive(false);
            ReachPoint[0].SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            // The player sits at the world origin while the coffee scene plays; CoffeeDone later
            // moves them to coffeePos.
            GameObject.FindWithTag("Player").transform.position = Vector3.zero;
            GameObject.FindWithTag("Player").transform.localEulerAngles = Vector3.zero;

            coffeeScene.SetActive(true);          
            FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
            FindObjectOfType<SmoothFollow>().target = coffeeCam;
            // The HUD is found while still active and then cached, because CoffeeDone must
            // reactivate it after Find can no longer see it.
            hud = GameObject.Find("GamePlayUI");
            hud.SetActive(false);
            SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
            GetComponent<LevelTargets>().DisableTarget();

            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BIRD);
            Invoke("CoffeeDone", 10f);
        }
    }
    void GoForCoffee()
    {
        GetComponent<LevelTargets>().EnableTarget();
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        ReachPoint[2].SetActive(true);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Let's go for a cup of coffee!", 3f);
        // DeleteShow closes the dialog five seconds after it opens; CoffeeDone reuses it the same
        // way.
        Invoke("DeleteShow", 5f);
 

    }
    void DeleteShow()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, " ", 3f);

    }
    void CoffeeDone()
    {
        coffeeDad.SetActive(false);
        hud.SetActive(true);
        SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
        GetComponent<LevelTargets>().EnableTarget();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        GameObject.FindWithTag("Player").transform.CopyTransform(coffeePos);
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "It's enough for today. I'm going back home.", 3f);
        Invoke("DeleteShow", 5f);
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, true);

    }
    void End()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
