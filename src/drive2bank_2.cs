/*
 * Prepares a driving scene. Awake hides DadCar, untags BonusCar, hides the gameplay UI and the
 * first child of DAD(Clone), and points the camera at cam_follow_car. After five seconds it tags
 * player_car as TrafficPlayer and shows the car UI. Start optionally moves the minimap and
 * pause-map player markers to miniMapTarget and clears spawned traffic.
 */
using UnityEngine;

public class drive2bank_2 : MonoBehaviour {

    public bool changeMapTarget;
    public Transform miniMapTarget;
    public Transform cam_follow_car;
	// Use this for initialization
	void Awake () {

        if (GameObject.Find("DadCar"))
        {
            GameObject.Find("DadCar").SetActive(false);
        }

        if (GameObject.Find("BonusCar"))
        {
            GameObject.Find("BonusCar").tag = "Untagged";
        }

        if (GameObject.Find("GamePlayUI"))
        {
            GameObject.Find("GamePlayUI").SetActive(false);
        }




        // DAD(Clone) must exist at this point; unlike the lookups above, this one has no existence
        // check.
        GameObject.Find("DAD(Clone)").transform.GetChild(0).gameObject.SetActive(false);
        FindObjectOfType<SmoothFollow>().target = cam_follow_car;
        Invoke("enable_car", 5f);
    }
    void Start()
    {
        if (changeMapTarget)
        {
            MapCanvasController.Instance.playerTransform = miniMapTarget;
            PauseMapCanvas.Player = miniMapTarget;
        }
        ITSCarSpawnerController.Instance.RemoveAllCars(1);
    }
    void enable_car()
    {
        // player_car must be active in the scene when this runs, since GameObject.Find returns
        // only active objects.
        GameObject.Find("player_car").tag = "TrafficPlayer";
        SingletonForScripts<References>.Instance.CarUI.SetActive(true);
    }
}
