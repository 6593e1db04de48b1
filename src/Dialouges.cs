/*
 * Loads every chat line at Start from the Resources text asset Dialouges/DialougesList, parsed
 * with Json.NET into one Data object that the other chat scripts read from the ChatManager object.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class Dialouges : MonoBehaviour 
{
	public Data Game_Dialouges;

	void Start () 
	{
		//read json file
		TextAsset MyjsonText= Resources.Load("Dialouges/DialougesList") as TextAsset;
		string jsonString = MyjsonText.ToString();

		Game_Dialouges = new Data ();
		Game_Dialouges = JsonConvert.DeserializeObject<Data> (jsonString);
	}

	[System.Serializable]
	public class Dialouge
	{
		public string my_Dialouge;
	}

	[System.Serializable]
	public class Help_Dialouges
	{
		public List<string> help_String;
	}

	[System.Serializable]
	public class Boy_Questions
	{
		public string boy_Questions;
	}

	[System.Serializable]
	public class Girl_Questions
	{
		public string girl_Questions;
	}

	[System.Serializable]
	public class Mom_Questions
	{
		public string mom_Questions;
	}

	[System.Serializable]
	public class Dad_Questions
	{
		public string dad_Questions;
	}

	/// <summary>
	/// Data mirrors the JSON keys. Help_Questions and Help_Replies are indexed first by the
	/// selected level and then by the same help index. Each family _Ques list needs at least three
	/// entries. _Ans1 and _Ans2 are indexed by the chosen question 0 to 2; _Ans1 is used below the
	/// seventh level and _Ans2 from it on.
	/// </summary>
	[System.Serializable]
	public class Data
	{
		/// <summary>
		/// The initializers mean a key missing from the JSON leaves an empty list rather than null.
		/// </summary>
		public List<Dialouge> Greetings = new List<Dialouge> ();
		public List<Dialouge> Greet_Positive_Replies = new List <Dialouge>();
		public List<Dialouge> Greet_Negative_Replies = new List <Dialouge>();
		public List<Help_Dialouges> Help_Questions = new List<Help_Dialouges> ();
		public List<Help_Dialouges> Help_Replies = new List<Help_Dialouges> ();
		public List<Boy_Questions> Boy_Ques = new List<Boy_Questions>();
		public List<Boy_Questions> Boy_Ans1 = new List<Boy_Questions>();
		public List<Boy_Questions> Boy_Ans2 = new List<Boy_Questions>();
		public List<Girl_Questions> Girl_Ques = new List<Girl_Questions>();
		public List<Girl_Questions> Girl_Ans1 = new List<Girl_Questions>();
		public List<Girl_Questions> Girl_Ans2 = new List<Girl_Questions>();
		public List<Mom_Questions> Mom_Ques = new List<Mom_Questions>();
		public List<Mom_Questions> Mom_Ans1 = new List<Mom_Questions>();
		public List<Mom_Questions> Mom_Ans2 = new List<Mom_Questions>();
		public List<Dad_Questions> Dad_Ques = new List<Dad_Questions>();
		public List<Dad_Questions> Dad_Ans1 = new List<Dad_Questions>();
		public List<Dad_Questions> Dad_Ans2 = new List<Dad_Questions>();
	}
}
