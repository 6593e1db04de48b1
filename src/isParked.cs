/*
 * A trigger that waits for player_car to enter, then checks once a second whether the car is close
 * enough to this object. When it is, it hides the car UI and arrow, freezes the car, removes the
 * parking glow and completes the task.
 */
using UnityEngine;

public class isParked : MonoBehaviour {
	GameObject playerCar;
	public Rigidbody car;
	public float tolerate_rate;
	public static bool task_done;
	public GameObject arrow;
	bool isTask_finish;
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name=="player_car" ){
			Debug.Log("ye : "+other.gameObject.name);
			if(!isTask_finish)
			{
				isTask_finish=true;
				playerCar=other.gameObject;
				Debug.Log(gameObject.name+" "+other.gameObject.name+"am triggered");
				InvokeRepeating("check_parked",0.1f,1f);
			}
		}
	}
	void OnTriggerExit(Collider other)
	{

			Debug.Log("exit");

	}

	public void check_parked()
	{
		float dist=(transform.position-playerCar.gameObject.transform.position).sqrMagnitude;
		Debug.Log("dis : "+dist);
		// tolerate_rate is compared against squared distance, so a value of 4 accepts a car within
		// 2 units.
		if(dist<tolerate_rate)
		{
			SingletonForScripts<References>.Instance.CarUI.SetActive(false);
			arrow.gameObject.SetActive(false);
			car.isKinematic=true;
			if(GameObject.Find("level6_DRIVEthome(Clone)"))
			{GameObject.Find("LevelCompleteFirework2").transform.GetChild(0).gameObject.SetActive(true);
			}

			GameObject.Find("parking_glow").SetActive(false);
			FindObjectOfType<QuestSystem>().TaskComplete(true);
			Debug.Log("dis : "+dist);
			CancelInvoke();


		}


	}
}
