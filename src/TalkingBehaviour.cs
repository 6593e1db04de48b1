/*
 * Drives the player's side of a conversation. Each entry point marks the player's
 * InteractionManager as talking, hides its button, shows the player's line for three seconds and,
 * after a three-second coroutine wait, asks the target's ChatBehaviour to answer. Strangers are
 * greeted or asked for help depending on _currenTalkType, with the target taken from ToTalk or
 * ToHelp. Family members are first offered three questions through a selection panel, whose click
 * returns through FamilyTalk. The greeting index and the help index travel to the reply so that
 * question and answer match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class TalkingBehaviour : MonoBehaviour 
{
	public TalkType _currenTalkType;
	public int HelpIndex;

	/// <summary>
	/// Only "help" and "greet" change the type; any other string keeps the previous one.
	/// </summary>
	public void Set_CurrentTalkType(string query)
	{
		if (query.Equals ("help"))
			_currenTalkType = TalkType.Help;
		else if (query.Equals ("greet"))
			_currenTalkType = TalkType.Greet;	
	}

	public void Talk_To_Family()
	{
		GetComponent<InteractionManager>().talking = true;

		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.TalkFamilyButton, false);
		GameObject targetObj = null;

		if (GetComponent<InteractionManager>().ToTalk != null) 
		{
			targetObj = GetComponent<InteractionManager>().ToTalk;
		}

		if (targetObj != null) 
		{
			// StopFamilyForChat sets busy without a timer; the timer is started by ResetFamily
			// once the player picks a question.
			targetObj.GetComponent<ChatBehaviour> ().StopFamilyForChat ();
		}


		if (targetObj != null) 
		{
			ProperChatQues (targetObj.transform);
		}
	}

	/// <summary>
	/// The name decides which lists are used, tested in the order Boy, Girl, Mom, Dad, so a name
	/// holding two of these uses the first; a name with none shows no panel.
	/// </summary>
	void ProperChatQues(Transform member)
	{
		if (member.name.Contains ("Boy")) 
		{
			Dialouges.Data Boy = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
			string question1 = Boy.Boy_Ques[0].boy_Questions;
			string question2 = Boy.Boy_Ques[1].boy_Questions;
			string question3 = Boy.Boy_Ques[2].boy_Questions;
			ChatManager.Instance.ShowSelectionDialog (question1, question2, question3);
		}
		else if (member.name.Contains ("Girl"))
		{
			Dialouges.Data Girl = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
			string question1 = Girl.Girl_Ques[0].girl_Questions;
			string question2 = Girl.Girl_Ques[1].girl_Questions;
			string question3 = Girl.Girl_Ques[2].girl_Questions;
			ChatManager.Instance.ShowSelectionDialog (question1, question2, question3);
		}
		else if (member.name.Contains ("Mom"))
		{
			Dialouges.Data Mom = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
			string question1 = Mom.Mom_Ques[0].mom_Questions;
			string question2 = Mom.Mom_Ques[1].mom_Questions;
			string question3 = Mom.Mom_Ques[2].mom_Questions;
			ChatManager.Instance.ShowSelectionDialog (question1, question2, question3);
		}
		else if (member.name.Contains ("Dad"))
		{
			Dialouges.Data Dad = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
			string question1 = Dad.Dad_Ques[0].dad_Questions;
			string question2 = Dad.Dad_Ques[1].dad_Questions;
			string question3 = Dad.Dad_Ques[2].dad_Questions;
			ChatManager.Instance.ShowSelectionDialog (question1, question2, question3);
		}
	}

	void ProperChatReply(Transform member, int replyNumb)
	{
		string getReply = string.Empty;
		// levelNumber is one-based: selectedLevel 5 gives 6 and uses _Ans1, while selectedLevel 6
		// gives 7 and uses _Ans2.
		int levelNumber = Constants.selectedLevel + 1;
		if (member.name.Contains ("Boy")) 
		{
			Dialouges.Data Boy = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
			if (levelNumber < 7) {
				getReply = Boy.Boy_Ans1 [replyNumb].boy_Questions;
			} 
			else 
			{
				getReply = Boy.Boy_Ans2 [replyNumb].boy_Questions;
			}
			member.GetComponent<ChatBehaviour> ().Reply_Family (getReply);
		}
		else if (member.name.Contains ("Girl")) 
		{
			Dialouges.Data Girl = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
			if (levelNumber < 7) {
				getReply = Girl.Girl_Ans1[replyNumb].girl_Questions;
			} 
			else 
			{
				getReply = Girl.Girl_Ans2[replyNumb].girl_Questions;
			}
			member.GetComponent<ChatBehaviour> ().Reply_Family (getReply);
		}
		else if (member.name.Contains ("Mom")) 
		{
			Dialouges.Data Mom = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
			if (levelNumber < 7) {
				getReply = Mom.Mom_Ans1[replyNumb].mom_Questions;
			} 
			else 
			{
				getReply = Mom.Mom_Ans2[replyNumb].mom_Questions;
			}
			member.GetComponent<ChatBehaviour> ().Reply_Family (getReply);
		}
		else if (member.name.Contains ("Dad")) 
		{
			Dialouges.Data Dad = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
			if (levelNumber < 7) {
				getReply = Dad.Dad_Ans1[replyNumb].dad_Questions;
			} 
			else 
			{
				getReply = Dad.Dad_Ans2[replyNumb].dad_Questions;
			}
			member.GetComponent<ChatBehaviour> ().Reply_Family (getReply);
		}
	}

	public void Talk_To_NPC()
	{
		GetComponent<InteractionManager>().talking = true;

		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.TalkButton, false);
		switch (_currenTalkType) 
		{
		case TalkType.Greet:
			StartCoroutine (Greet_NPC_And_Reply (3.0f));
			break;
		case TalkType.Help:
			StartCoroutine (Take_Help (3.0f));
			break;
		}
	}

	/// <summary>
	/// Called by ChatSelectionPannel with a 3-second wait, the clicked text and its index 0 to 2.
	/// </summary>
	public void FamilyTalk(float wait, string dialog, int dailogNumb)
	{
		StartCoroutine (Greet_Family_And_Reply (wait, dialog, dailogNumb));
	}

	IEnumerator Greet_Family_And_Reply(float wait, string dialog, int dailogNumb)
	{
		GameObject targetObj = null;

		// The target is read again here rather than kept from Talk_To_Family, so it is whatever
		// ToTalk holds when the click arrives.
		if (GetComponent<InteractionManager>().ToTalk != null) 
		{
			targetObj = GetComponent<InteractionManager>().ToTalk;
		}

		string Your_Reply = dialog;
		// The player's chosen question is echoed as a three-second bubble before the reply.
		ChatManager.Instance.ShowDialog (gameObject, Your_Reply, PositionSet.right, 3);

		if (targetObj != null) {
			// ResetFamily at t=0 schedules ResetBusy at t=8, and the reply shown at t=3 schedules
			// another at t=3+5=8.
			targetObj.GetComponent<ChatBehaviour> ().ResetFamily();
		}

		yield return new WaitForSeconds (wait);

		if (targetObj != null) 
		{
			ProperChatReply (targetObj.transform, dailogNumb);
		}
	}

	IEnumerator Greet_NPC_And_Reply(float wait)
	{
		GameObject targetObj = null;

		if (GetComponent<InteractionManager>().ToTalk != null) 
		{
			targetObj = GetComponent<InteractionManager>().ToTalk;
		}

		Dialouges.Data Greets = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
		int rndm_Count = Greets.Greetings.Count;
		// The same index goes to Greet_Reply so a positive reply matches the greeting.
		int rndm_No = UnityEngine.Random.Range (0, rndm_Count);
		string Your_Reply = Greets.Greetings [rndm_No].my_Dialouge;
		ChatManager.Instance.ShowDialog (gameObject, Your_Reply, PositionSet.right, 3);

		if (targetObj != null) {
			// StopNPCForChat at t=0 schedules ResetBusy for t=8, and Greet_Reply at t=3 schedules
			// a second one for t=8, so the NPC is freed as its five-second bubble closes.
			targetObj.GetComponent<ChatBehaviour> ().StopNPCForChat();
		}

		yield return new WaitForSeconds (wait);

		if (targetObj != null) 
		{
			//NPC to Player Chat Reply
			targetObj.GetComponent<ChatBehaviour> ().Greet_Reply (rndm_No);
		}
	}

	IEnumerator Take_Help(float wait)
	{
		GameObject targetObj = null;
	
		// Help targets come from ToHelp, not ToTalk.
		if (GetComponent<InteractionManager>().ToHelp != null) 
		{
			targetObj = GetComponent<InteractionManager>().ToHelp;
		}

		Dialouges.Data Help = ChatManager.Instance.gameObject.GetComponent<Dialouges> ().Game_Dialouges;
		int rndm_Count = Help.Help_Questions [Constants.selectedLevel].help_String.Count;
		// HelpIndex selects both this question and, in Help_Reply, the answer for the same level.
		string Your_Reply = Help.Help_Questions [Constants.selectedLevel].help_String [HelpIndex];
		ChatManager.Instance.ShowDialog (gameObject, Your_Reply, PositionSet.right, 3);

		yield return new WaitForSeconds (wait);

		if (targetObj != null) 
		{
			//NPC to Player Chat Reply
			targetObj.GetComponent<ChatBehaviour> ().Help_Reply (HelpIndex);
		}
	}

	/// <summary>
	/// Set by Set_CurrentTalkType and read by Talk_To_NPC to pick the coroutine.
	/// </summary>
	public enum TalkType
	{
		Greet,
		Help
	}
}
