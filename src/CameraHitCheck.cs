/*
 * Shortens the SmoothFollow camera distance to minDist while this trigger overlaps a House-tagged
 * collider, and restores it to 2 on exit.
 */
using UnityEngine;

public class CameraHitCheck : MonoBehaviour
{
	
	public GameObject MainCam;
	public float minDist = 0.3f;

	void Start ()
	{
		MainCam = GameObject.FindGameObjectWithTag ("MainCamera");
	}
	void Update ()
	{
		// Copies the camera's RotationY each frame, so Start must first have found an object
		// tagged MainCamera.
		transform.localEulerAngles = new Vector3 (0,MainCam.GetComponent<SmoothFollow>().RotationY, Time.deltaTime * 2);
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag ("House"))
		{
			MainCam.GetComponent<SmoothFollow> ().LerpDistance = minDist;
		}
	}

	void OnTriggerExit(Collider c)
	{
		if (c.CompareTag ("House"))
		{
			MainCam.GetComponent<SmoothFollow> ().LerpDistance = 2;
		}
	}
}
