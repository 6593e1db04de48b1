/*
 * Makes a character answer the player. Each reply method turns the character toward the player,
 * shows a five-second bubble through ChatManager, marks it busy and schedules ResetBusy by name.
 * ResetBusy frees both the character and the player's InteractionManager. Greeting and help
 * replies read their text from the Dialouges data on the ChatManager object, while family replies
 * arrive as ready strings.
 */
using UnityEngine;
using UnityEngine.AI;

public class ChatBehaviour : MonoBehaviour 
{
	public bool isBusy;
	public bool isBully;
	NavMeshAgent _agent;
	Animator _anim;

	void Start()
	{
		_agent = GetComponent<NavMeshAgent> ();
		_anim = GetComponent<Animator> ();
	}

	/// <summary>
	/// Random.Range(0, 3) with ints yields 0, 1 or 2, so one greeting in three gets a random
	/// negative reply. Otherwise the player's greeting index selects the positive reply, so
	/// Greet_Positive_Replies must have at least as many entries as Greetings.
	/// </summary>
	public void Greet_Reply(int Random_No_From_Player)
	{
		int Number_Of_Negative_Dialouges = 0;
		int random_Negative_No = 0;
		string myDialouge = string.Empty;
		Dialouges.Data Greets = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;

		if (Random.Range (0, 3).Equals (0)) 
		{
			Number_Of_Negative_Dialouges = Greets.Greet_Negative_Replies.Count;
			random_Negative_No = Random.Range (0, Number_Of_Negative_Dialouges);
			myDialouge = Greets.Greet_Negative_Replies[random_Negative_No].my_Dialouge;
		}
		else 
			myDialouge = Greets.Greet_Positive_Replies[Random_No_From_Player].my_Dialouge;
		


		GetComponent<LookBehaviour>().LookTowardsPlayer();
		ChatManager.Instance.ShowDialog (gameObject, myDialouge, PositionSet.right, 5);
		isBusy = true;
		Invoke ("ResetBusy", 5.0f);
	}

	public void Reply_Family(string reply)
	{
		GetComponent<LookBehaviour>().LookTowardsPlayer();
		ChatManager.Instance.ShowDialog (gameObject, reply, PositionSet.right, 5);
		isBusy = true;
		Invoke ("ResetBusy", 5.0f);
	}

	public void Help_Reply(int helpIndex)
	{
		int Number_Of_Help_Dialouges = 0;
		int random_Help_No = 0;
		string myDialouge = string.Empty;
		Dialouges.Data Help = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
		Number_Of_Help_Dialouges = Help.Help_Replies [Constants.selectedLevel].help_String.Count;
		random_Help_No = Random.Range (0, Number_Of_Help_Dialouges);
		// The help reply at helpIndex pairs with the question at the same index for the selected
		// level.
		myDialouge = Help.Help_Replies[Constants.selectedLevel].help_String [helpIndex];
		ChatManager.Instance.ShowDialog (gameObject, myDialouge, PositionSet.right, 5);
		Invoke ("ResetBusy", 5.0f);
	}

	public void StopNPCForChat()
	{
		GetComponent<LookBehaviour> ().LookTowardsPlayer ();
		isBusy = true;
		Invoke ("ResetBusy", 8.0f);
	}

	public void StopFamilyForChat()
	{
		GetComponent<LookBehaviour> ().LookTowardsPlayer ();
		isBusy = true;
	}

	public void ResetFamily()
	{
		Invoke ("ResetBusy", 8.0f);
	}

	void ResetBusy()
	{
		isBusy = false;
		Transform tempPlayer = GameObject.FindWithTag ("Player").transform;
		tempPlayer.GetComponent<InteractionManager> ().talking = false;
	}

	public void Talk()
	{
	}

	Vector3 FindPoint()
	{
		Vector3 randomPoint = Random.insideUnitSphere * Random.Range (5, 40);
		randomPoint += transform.position;
		NavMeshHit hit;
		NavMesh.SamplePosition (randomPoint, out hit, 10, _agent.areaMask);

		return hit.position;
	}

}
