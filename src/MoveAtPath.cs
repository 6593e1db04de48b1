/*
 * Walks an object through its path waypoints at a fixed speed while enableMove is set, playing the
 * Walk animation. After the last waypoint it stops and calls Level18Manager.NPCReachAtTarget.
 */
using UnityEngine;

public class MoveAtPath : MonoBehaviour {

	public bool   enableMove;
	public Transform[] path;
	int index=0;
	public float speed;
	Animator animator;

	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (enableMove) {
			animator.SetBool ("Walk", true);
			transform.position = Vector3.MoveTowards (transform.position, path [index].position, speed * Time.deltaTime);
			// A squared distance below 0.1 means the object is within about 0.32 units of the
			// waypoint, which counts as reaching it.
			if((transform.position-path[index].position).sqrMagnitude<0.1f){
				index++;
				// The index is not reset here, so the path is walked only once.
				if(index>=path.Length){
					animator.SetBool ("Walk", false);
					enableMove = false;
					FindObjectOfType<Level18Manager>().NPCReachAtTarget();
				}
			}
		}
	}


}
