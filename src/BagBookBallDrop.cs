/*
 * Counts placed objects; the third marks this part done, and if the chips part is also done, the
 * objective advances two seconds later.
 */
using UnityEngine;

public class BagBookBallDrop : MonoBehaviour {

	// Use this for initialization
	public ChipsPlace chips;
	public bool check;

	private int count;

	void Start () {
		check=false;
		count=0;
	}

	public void PlaceObject () {
		if (!check) {
			count++;
			if (count==3)
			{
				check=true;
				if(chips.check)
				{
					Invoke("EndTask",2);
				}

			}
		}
	}

	public void EndTask () {

		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		FindObjectOfType<QuestSystem>().TaskComplete ();
	}
}
