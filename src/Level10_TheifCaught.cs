/*
 * Scripts the Level 10 story: a phone call between the policeman and Dad, a free-roam walk to the
 * police station, and a closing conversation there. ChangeDialog adds one to the shared msg
 * counter on each call and invokes itself again every 5 seconds, except at step 8. At step 8, init
 * gives control back to the player and the chain waits until PoliceStationReached, called by the
 * police_man end point, resumes it at step 9. The HUD and minimap are hidden during both
 * conversations and restored by init and End.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level10_TheifCaught : MonoBehaviour
{

    public GameObject DadSpeech;
    public GameObject PolicemanSpeech;
    public GameObject FinalSpeech;

    public Text DadText;
    public Text PolicemanText;
    public Text FinalText;

    public GameObject camerasToDisable;
    public GameObject glow;

	/// <summary>
	/// Dialogue step: 0 before the first ChangeDialog, 1–14 afterwards.
	/// </summary>
	int msg;

	GameObject hud;

	public Transform initPos, policePos, policeCam;

    // Start is called before the first frame update
    void Start()
    {
        // Stops the mission typewriter's coroutines and hides its canvas for the duration of the
        // call.
        if (FindObjectOfType<MissionTypeWriterController>())
        {
            FindObjectOfType<MissionTypeWriterController>().StopAllCoroutines();
            FindObjectOfType<MissionTypeWriterController>().GetComponent<Canvas>().enabled = false;
        }
        FindObjectOfType<QuestSystem>().showTaskOnStart = false;
        PolicemanSpeech.SetActive(true);
        PolicemanText.text = "Hello there, am I talking to Mr. Brown?";
        Invoke("ChangeDialog", 5);

		// Looked up by name only here. GameObject.Find only finds active objects, so the HUD must
		// be active when Start runs; later code toggles this cached reference.
		hud = GameObject.Find ("GamePlayUI");
		hud.SetActive (false);
		SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
    }

    void ChangeDialog()
    {
        msg++;
        switch (msg)
        {
            case 1:
                PolicemanSpeech.SetActive(false);
                DadSpeech.SetActive(true);
                DadText.text = "Yes, that's me. Can I know whom I'm talking to?";
                Invoke("ChangeDialog", 5);
                break;
            case 2:
                // The target marker stays off during the call until init turns it back on.
                GetComponent<LevelTargets>().DisableTarget();
                DadSpeech.SetActive(false);
                PolicemanSpeech.SetActive(true);
                PolicemanText.text = "Very well. I am talking from the Police Station.";
                Invoke("ChangeDialog", 5);
                break;
            case 3:
                PolicemanText.text = "I wanted to talk to you regarding the robbery you reported. ";
                Invoke("ChangeDialog", 5);
                break;
            case 4:
                PolicemanSpeech.SetActive(false);
                DadSpeech.SetActive(true);
                DadText.text = "Yes, please!";
                Invoke("ChangeDialog", 5);
                break;
            case 5:
                DadSpeech.SetActive(false);
                PolicemanSpeech.SetActive(true);
                PolicemanText.text = "We've caught the thief who robbed your house.";
                Invoke("ChangeDialog", 5);
                break;
            case 6:
                PolicemanText.text = "Now we want you to visit us for official process and to collect your stuff.";
                Invoke("ChangeDialog", 5);
                break;
            case 7:
                PolicemanSpeech.SetActive(false);
                DadSpeech.SetActive(true);
                DadText.text = "Sure, I'll visit the Police Station right away.";
                Invoke("ChangeDialog", 5);
                break;
            case 8:
                PolicemanSpeech.SetActive(false);
                DadSpeech.SetActive(false);
                // No Invoke at this step: the chain stops here and resumes from
                // PoliceStationReached.
                init();
                break;
            case 9:
                FinalSpeech.SetActive(true);
                FinalText.text = "Hello there, this is the thief that robbed your house.";
                Invoke("ChangeDialog", 5);
                break;
            case 10:
                FinalText.text = "We have successfully collected your lost items from him.";
                Invoke("ChangeDialog", 5);
                // The glow stays on for one step and is turned off at step 11.
                glow.SetActive(true);
                break;
            case 11:
                glow.SetActive(false);
                FinalText.text = "Now we require your signatures on this paper to complete our process.";
                Invoke("ChangeDialog", 5);
                break;
            case 12:
                FinalText.text = "And then you can take your stuff with you.";
                Invoke("ChangeDialog", 5);
                break;
            case 13:
                FinalSpeech.SetActive(false);
                GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("Signature");
                Invoke("ChangeDialog", 5);
                break;
            case 14:
                FinalSpeech.SetActive(true);
                // Moves the bubble 380 units left on x and sets its local z to 0 before the last
                // line.
                FinalSpeech.transform.localPosition = new Vector3(FinalSpeech.transform.localPosition.x - 380, FinalSpeech.transform.localPosition.y, 0);
                FinalText.text = "Thank you so much for your help officer!";
                // Ends after 3 s instead of 5. msg stays at 14, so any later ChangeDialog call
                // matches no case.
                Invoke("End", 3);
                break;
        }
    }

    void init()
    {
        hud.SetActive(true);
		SingletonForScripts<References>.Instance.ShoHideMiniMap(true);

        GetComponent<LevelTargets>().EnableTarget();

        camerasToDisable.SetActive(false);

        FindObjectOfType<QuestSystem>().SowTaskTargets();

        // Passes initPos to the player's CopyTransform before free roam.
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(initPos);
		Invoke("camSwitch", 2.5f);
    }

	void camSwitch(){

		// Turns the main camera off and back on within the same call.
		Camera mainCam = Camera.main;
		mainCam.enabled = false;
		mainCam.enabled = true;
	}

    public void PoliceStationReached()
    {
        // Freezes the player, stops its motion animation, moves it via CopyTransform to policePos
        // and points the follow camera at policeCam. Step 9 starts 2 s later.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(policePos);
        // End turns the y-axis wall protection back on.
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
        FindObjectOfType<SmoothFollow>().target = policeCam;
        hud.SetActive(false);
		SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        GetComponent<LevelTargets>().DisableTarget();
        Invoke("ChangeDialog", 2);
    }

    void End()
    {
        // Undoes the setup from PoliceStationReached and completes the quest task.
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        FinalSpeech.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GetComponent<LevelTargets>().EnableTarget();
        hud.SetActive(true);
		SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

}
