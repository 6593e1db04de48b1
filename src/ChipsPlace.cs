/*
 * Counts chips; the second marks this part done, and if BagBookBallDrop is also done the objective
 * advances after two seconds, so whichever part finishes last ends the task.
 */
using UnityEngine;

public class ChipsPlace : MonoBehaviour {

	// Use this for initialization
	public BagBookBallDrop bDrop;
	public bool check;
	
	int chipsPlaced;
	void Start () {
		check=false;
		chipsPlaced=0;
	}

	public void PlaceChips () {
		if (!check) {
			chipsPlaced++;
			if (chipsPlaced==2)
			{
				check=true;
				if(bDrop.check)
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
