/*
 * Turns a character's head or body toward another NPC or the player. Trigger events choose the
 * target, and OnAnimatorIK aims the head two units above it while look is set.
 */
using UnityEngine;

public class LookBehaviour : MonoBehaviour 
{
	public bool look;
	public Transform target;

	Animator animator;
	int randomlook;
	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator> ();
	}

	void OnAnimatorIK(int layer)
	{
		if (look) 
		{
			animator.SetLookAtWeight (1);
			animator.SetLookAtPosition (target.position + new Vector3 (0, 2, 0));
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("NPC")) 
		{
			// Range(0, 2) gives 0 or 1, so half of NPC meetings start a look; the target is stored
			// either way.
			randomlook = Random.Range (0, 2);
			if (randomlook == 1) 
			{
				look = true;

				if (GetComponent<ChatBehaviour> ()) 
				{
					GetComponent<ChatBehaviour> ().Talk ();
					if (other.gameObject.GetComponent<ChatBehaviour> ()) 
					{
						other.gameObject.GetComponent<ChatBehaviour> ().Talk ();
					}
				}
			}
			target = other.gameObject.transform;
		}
	}

	public void LookTowardsPlayer()
	{
		if (GetComponent<ChatBehaviour> ().isBully) 
		{
		}

		target = GameObject.FindWithTag ("Player").transform;
		transform.LookAt (target);
		// Keeping only yaw stops the body tilting when the player stands higher or lower.
		transform.eulerAngles = new Vector3 (0.0f, transform.eulerAngles.y, 0.0f);
	}

	void ResetLook()
	{
		look = false;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) 
		{
			look = false;
			target = null;
		}

		if (other.gameObject.CompareTag ("NPC")) {
			look = false;
			target = null;
		}
	}
}
