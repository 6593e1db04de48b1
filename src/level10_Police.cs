/*
 * Closes the Front_Door at start, then plays a police cutscene when PlayerReached is called. It
 * hides the HUD and minimap, places and freezes the player at finalposition, moves the camera to
 * policeCam and chains dialog lines through change every five seconds. The third change call hands
 * control and the camera back and restores the HUD and level targets.
 */
using UnityEngine;

public class level10_Police : MonoBehaviour {
    public GameObject policeScene;
    public GameObject glow;
    public GameObject dropPos;
    public Transform policeCam;
    public Transform finalposition;
    /// <summary>
    /// Counts change calls: 1 and 2 show the next line and reschedule, 3 ends the scene, and any
    /// later value does nothing.
    /// </summary>
    int show;
    private GameObject hud;
    
    void Start()
    {
        DoorOpener[] doors=FindObjectsOfType<DoorOpener>();
        foreach (DoorOpener door in doors)
        {
            // Only the first door with this targetName is closed; the break stops the search
            // there.
            if(door.targetName== "Front_Door")
            {
                door.Close();
                door.isOpen = false;
                door.doorMesh.isDoorOpen = false;
                break;
            }
        }
      
    }
	public void PlayerReached () {
        // hud is cached because GameObject.Find cannot locate an inactive object, and change needs
        // it to reactivate the HUD.
        hud=GameObject.Find("GamePlayUI");
        hud.SetActive(false);
        SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        GetComponent<LevelTargets>().DisableTarget();
        FindObjectOfType<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").transform.position = finalposition.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
        FindObjectOfType<SmoothFollow>().target = policeCam;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello there, We've caught the thief who robbed your house...", 3f);
        Invoke("change", 5f);
	}
    void change()
    {
        show ++;
        // Each step first closes the current dialog before opening the next one.
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, " ", 3f);

        switch (show)
        {
            case 1:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Here's your stollen stuff... ", 3f);
                Invoke("change", 5f);
                break;
            case 2:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Have a good day... ", 3f);
                Invoke("change", 5f);
                break;
            case 3:
                FindObjectOfType<PlayerController>().isBusy = false;
                FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
                FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
                glow.SetActive(true);
                policeScene.SetActive(false);
                dropPos.SetActive(true);
                hud.SetActive(true);
                SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
                GetComponent<LevelTargets>().EnableTarget();
                break;

        }
    }
}
