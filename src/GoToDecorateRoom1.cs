using UnityEngine;

/// <summary>
/// Enables the CamPosition object again whenever this component is disabled or destroyed.
/// </summary>
public class GoToDecorateRoom1 : MonoBehaviour {

	private bool checkCam;

	// Use this for initialization
	void Start () 
	{
		Invoke("SetOffCamshow", 2.0f);
	}

	// Update is called once per frame
	void Update ()
	{
		if (checkCam) 
		{

		}
	}

	void SetOffCamshow()
	{
		checkCam = true;
	}

	/// <summary>
	/// Runs on disable and on destroy, so CamPosition is re-enabled either way.
	/// </summary>
	void OnDisable()
	{
		checkCam = false;
		SingletonForScripts<References>.Instance.CamPosition.SetActive (true);
		Debug.Log ("Destory");
	}
}
