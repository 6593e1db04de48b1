using UnityEngine;

public class ArrowsController : MonoBehaviour {

	// Use this for initialization

	public GameObject[] Arrows;
	public int current;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the current arrow and shows the next one; past the last index, no arrow is shown.
	/// </summary>
	public void ActivateNextArrows () {
		if (current < Arrows.Length) {
			Arrows[current].SetActive(false);
			current++;
		}
		if (current < Arrows.Length) {
			Arrows[current].SetActive(true);
		}
	}
}
