/*
 * Holds door state and renames its GameObject to the Name field on Awake.
 */
using UnityEngine;

public class DoorMesh : MonoBehaviour {
	public string Name;
	[HideInInspector]
	public bool isDoorOpen = false;
	[HideInInspector]
	public DoorOpener opener;
	[HideInInspector]
	public Collider doorCollider;

	void Awake() {
		transform.name = Name;
	}
}
