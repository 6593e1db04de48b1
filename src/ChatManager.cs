/*
 * Spawns speech-bubble prefabs at the origin and hands their text and target to the ChatPanel or
 * ChatSelectionPannel in the copy, which then place and remove themselves; temp only holds the
 * most recent copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatManager : SingletonForScripts<ChatManager> 
{
	public GameObject Dialog;
	public GameObject SelectDialog;
	GameObject temp;

	public void ShowDialog(GameObject obj, string dialog = "No", PositionSet Pos = PositionSet.up, int DestroyTime = 20)
	{
		temp = Instantiate (Dialog, Vector3.zero, Quaternion.identity);
		temp.GetComponentInChildren<ChatPanel> ().SetDialog (dialog, obj, Pos, DestroyTime);
	}

	public void ShowSelectionDialog(string D1T, string D2T, string D3T)
	{
		temp = Instantiate (SelectDialog, Vector3.zero, Quaternion.identity);
		temp.GetComponentInChildren<ChatSelectionPannel> ().SetDialog (D1T, D2T, D3T);
	}
	// Use this for initialization
	void Start () 
	{
	
	}
}
