/*
 * Turns tutorial overlays on and off by enum value and runs a single speech bubble, which is the
 * first child of Dialog. DialogBox sets the bubble's text and visibility and starts a timer that
 * hides it. SetDialogBoxPosition pins the bubble above a world point by anchoring it in the
 * camera's viewport.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class TutorialManager : SingletonForScripts<TutorialManager> {
	
	public GameObject Level1Tutorial;
	public GameObject Level2Tutorial;

	public GameObject Joystick;
	public GameObject UseButton;
	public GameObject PickUp;
	public GameObject Open;
	public GameObject Swipe;
	public GameObject Insects;
	public GameObject Snowballs;
	public GameObject Timer;

	public GameObject FoodTimerTutorial;
	public GameObject SnowmanOk;
	public GameObject SnowmanScale;
	public GameObject DuckTutorial;
	public GameObject ThrowBallTutorial;
	public GameObject KickTutorial;
	public GameObject DefendTutorial;
	public GameObject DragFoodTutorial;

	public GameObject Dialog;
	public Text Dialog_Text;


	public void ShowOrHide(_tutorial type, bool Value)
	{
		// Each _tutorial value maps to one overlay object, and a value with no case changes
		// nothing.
		switch(type)
		{
			case _tutorial.Joystick:
				Joystick.SetActive (Value);
				break;
			case _tutorial.UseButton:
				UseButton.SetActive (Value);
				break;
			case _tutorial.PickUp:
				PickUp.SetActive (Value);
				break;
			case _tutorial.Open:
				Open.SetActive (Value);
				break;
			case _tutorial.swipe:
				Swipe.SetActive (Value);
				break;

			case _tutorial.Level1:
				Level1Tutorial.SetActive (Value);
				break;
			case _tutorial.Level2:
				Level2Tutorial.SetActive (Value);
				break;
			case _tutorial.insects:
				Insects.SetActive (Value);
				break;
			case _tutorial.snowballs:
				Snowballs.SetActive (Value);
				break;
			case _tutorial.timer:
				Timer.SetActive (Value);
				break;
			case _tutorial.foodTimer:
				FoodTimerTutorial.SetActive (Value);
				break;

			case _tutorial.snowmanOk:
				SnowmanOk.SetActive (Value);
				break;

			case _tutorial.snomanScale:
				SnowmanScale.SetActive (Value);
				break;

			case _tutorial.duckTutorial:
				DuckTutorial.SetActive (Value);
				break;

			case _tutorial.throwBallTutorial:
				ThrowBallTutorial.SetActive (Value);
				break;

			case _tutorial.kickTutorial:
				KickTutorial.SetActive (Value);
				break;

			case _tutorial.defendTutorial:
				DefendTutorial.SetActive (Value);
				break;

			case _tutorial.dragFoodTutorial:
				DragFoodTutorial.SetActive (Value);
				break;
		}
	}


	public void DialogBox(bool value, string text, float time = 3f)
	{
		Dialog.transform.GetChild (0).gameObject.SetActive (value);
		Dialog_Text.text = text;
		// An earlier bubble's hide timer is cancelled, so it cannot hide this newer bubble early.
		StopAllCoroutines ();
		// The hide timer starts even when value is false, and time defaults to 3 seconds.
		StartCoroutine (HideDialogueBox(time));
	}

	 void HideDialogBox()
	{
		Dialog.transform.GetChild (0).gameObject.SetActive (false);
	}



	public IEnumerator HideDialogueBox(float time)
	{
		// Runs as a coroutine so the hide waits without blocking; StopAllCoroutines in DialogBox
		// cancels it.
		yield return new WaitForSeconds (time);
		Dialog.transform.GetChild (0).gameObject.SetActive (false);
	}

	public void SetDialogBoxPosition(Vector3 position)
	{
		RectTransform Parent = Dialog.GetComponent<RectTransform> ();
		RectTransform child = Dialog.transform.GetChild (0).GetComponent<RectTransform> ();
		// The point is raised 2 world units before projection so the bubble sits above the target;
		// viewport coordinates run 0 to 1 across the camera view.
		Vector3 viewportPos = References.Instance.CamPosition.GetComponent<Camera> ().WorldToViewportPoint (position + Vector3.up * 2);
		// Setting both anchors to the same point pins the bubble there, e.g. a target in the
		// screen centre gives anchors (0.5, 0.5); the depth component is dropped by the conversion
		// to Vector2.
		child.anchorMin = viewportPos;
		child.anchorMax = viewportPos;
	}
}
