/*
 * Starts a driving segment. The HUD and minimap are hidden, and the car UI is created once and
 * shown after three seconds, when the camera also switches to camFollow if one is set.
 * TaskComplete hides the car UI, and two seconds later End restores the HUD, minimap and targets
 * and completes the quest task.
 */
using UnityEngine;

public class Level7DriveCar : MonoBehaviour {
   public Transform camFollow;
    public GameObject CarUI_Prefab;
    /// <summary>
    /// Static, so one car UI instance is reused across loads of this component. Unity's null check
    /// treats a destroyed instance as null, so in that case Start creates a new one.
    /// </summary>
    static GameObject CarUI;
    GameObject hud;
	// Use this for initialization
	void Start () {
        hud= GameObject.Find("GamePlayUI");
        hud.SetActive(false);
        SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
        if (camFollow)
        {
            Invoke("CamFollow", 3);
        }
        if (CarUI==null)
        {
            CarUI = Instantiate(CarUI_Prefab);
        }
        CarUI.SetActive(false);
        Invoke("ActiveUI", 3);
        CarUI.GetComponent<CarDriveUI>().ToggleDrive(1);
       
        GetComponent<LevelTargets>().DisableTarget();
        Invoke("hideTargets", 4.5f);
    }
    void hideTargets()
    {
        GetComponent<LevelTargets>().DisableTarget();
    }
    void CamFollow()
    {
        FindObjectOfType<PlayerController>().isBusy = true;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
		SingletonForScripts<References> .Instance.ShowHideButton(ButtonType.run,false);
        GetComponent<LevelTargets>().DisableTarget();
        FindObjectOfType<SmoothFollow>().target = camFollow;
    }
    void ActiveUI()
    {
        GetComponent<LevelTargets>().DisableTarget();
        CarUI.SetActive(true);
    }
    public void TaskComplete()
    {
        if (CarUI)
        {
            CarUI.SetActive(false);
            
        }
        Invoke("End", 2);
    }
    void End()
    {
        GetComponent<LevelTargets>().EnableTarget();
        hud.SetActive(true);
        SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
        FindObjectOfType<QuestSystem>().
            TaskComplete(true);
    }
}
