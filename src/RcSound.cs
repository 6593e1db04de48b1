/*
 * Sets the engine pitch linearly from the Rigidbody's speed, and mutes the sound when the vehicle
 * is slow or the mission is completed.
 */
using UnityEngine;

public class RcSound : MonoBehaviour
{
	public float minSpeed;
	public float maxSpeed;
	public float minPitch;
	public float maxPitch;

	private Rigidbody rb;
	private AudioSource myAudio;
	private QuestSystem qs;

	// Use this for initialization
	void Start () {
		rb = gameObject.GetComponent<Rigidbody>();
		myAudio = gameObject.GetComponent<AudioSource>();
		qs = FindObjectOfType<QuestSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Once the mission is completed, the sound stays muted whatever the speed.
		if(qs.isMissionCompleted == true)
		{
			myAudio.mute = true;
		}else{
			float speed = rb.velocity.magnitude;
			
			if(speed > minSpeed)
			{
				// Example with minSpeed 0, maxSpeed 10, minPitch 1 and maxPitch 2: a speed of 5
				// gives a pitch of 1.5. There is no clamp, so speeds above maxSpeed push the pitch
				// above maxPitch. The sound is unmuted only if a References instance exists.
				myAudio.pitch = minPitch + (speed - minSpeed) * (maxPitch-minPitch)/(maxSpeed-minSpeed);
				
				// Unmute the sound:
				if(SingletonForScripts<References>.Instance)
					myAudio.mute = false;
			}
			else
			{
				// Mute the sound:
				myAudio.mute = true;
			}
		}
	}
}
