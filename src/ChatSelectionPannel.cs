/*
 * Shows three choices for a family chat. On a click it passes the chosen index and text to the
 * player's TalkingBehaviour, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatSelectionPannel : MonoBehaviour 
{
	public Text[] dailogText;
	Transform player;
	TalkingBehaviour tb;
	// Use this for initialization
	void Start () 
	{
		player = GameObject.FindWithTag ("Player").transform;
		tb = player.GetComponent<TalkingBehaviour> ();
	}

	public void SetDialog(string D1T, string D2T, string D3T)
	{
		dailogText [0].text = D1T;
		dailogText [1].text = D2T;
		dailogText [2].text = D3T;
	}

	public void OnDailogClick(int dailogNumb)
	{
		tb.FamilyTalk (3.0f, dailogText [dailogNumb].text, dailogNumb);
		Destroy (gameObject);
	}
}
