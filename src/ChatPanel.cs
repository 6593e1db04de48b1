/*
 * Keeps a speech bubble beside a target object. SetDialog stores the text, target and side,
 * rescales the parent canvas and schedules its destruction. FixedUpdate then repositions the
 * bubble each physics step according to the canvas render mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatPanel : MonoBehaviour 
{
	public string Text;
	public PositionSet current_set;
	public Transform _object;
	public float distanceY;
	public float distanceX;

	Vector3 ViewportPosition;
	private RectTransform CanvasRect;
	public Text _text;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void SetDialog(string story, GameObject target, PositionSet stringPosition, int DestoryTime)
	{
		CanvasRect = transform.parent.GetComponent<RectTransform> ();
		CanvasRect.localScale = new Vector3 (0.006f, 0.006f, 0.006f);
		_text.text = story;
		_object = target.transform;
		current_set = stringPosition;
		// Destroying the parent canvas removes the whole bubble after DestoryTime seconds; callers
		// pass 3 for player lines and 5 for character replies.
		Destroy (CanvasRect.gameObject, DestoryTime);
	}

	void FixedUpdate()
	{
		if (_object != null) 
		{
			// An overlay canvas is moved in canvas pixels, while a world-space canvas is moved in
			// world units and turned to face the main camera. Other render modes leave the bubble
			// where it is.
			if (CanvasRect.GetComponent<Canvas> ().renderMode == RenderMode.ScreenSpaceOverlay) 
			{
				ViewportPosition = Camera.main.WorldToViewportPoint (_object.position);
				Vector2 WorldObject_ScreenPosition = WorldPosition (current_set);
				GetComponent<RectTransform> ().anchoredPosition = WorldObject_ScreenPosition;
			}
			else if (CanvasRect.GetComponent<Canvas> ().renderMode == RenderMode.WorldSpace)
			{
				CanvasRect.position = Position (current_set);
				CanvasRect.transform.LookAt (Camera.main.transform);
			}
		}
	}

	Vector3 Position(PositionSet set)
	{
		Vector3 ReturnVec = Vector3.zero;

		switch (set) 
		{
		case PositionSet.left:
			ReturnVec = new Vector3 (_object.position.x - distanceX, (_object.position.y + distanceY), _object.position.z);
			return ReturnVec;
		case PositionSet.right:
			ReturnVec = new Vector3 (_object.position.x + distanceX, (_object.position.y + distanceY), _object.position.z);
			return ReturnVec;
		case PositionSet.up:
			ReturnVec = new Vector3 (_object.position.x, (_object.position.y + distanceY), _object.position.z);
			return ReturnVec;

		case PositionSet.down:
			ReturnVec = new Vector3 (_object.position.x , (_object.position.y - distanceY), _object.position.z);
			return ReturnVec;
		default:
			return Vector2.zero;
		}
	}

	/// <summary>
	/// Converts the viewport point (0 to 1) to a position relative to the canvas centre: x times
	/// width minus half the width. For right with width 800, viewport x 0.5 and distanceY 0.1, this
	/// gives (0.6 × 800) − 400 = 80. Left and right shift x by distanceY, while up and down shift y
	/// by it.
	/// </summary>
	Vector2 WorldPosition(PositionSet set)
	{
		switch(set)
		{
		case PositionSet.left:
			return new Vector2 (((ViewportPosition.x - distanceY) * CanvasRect.sizeDelta.x) - CanvasRect.sizeDelta.x * 0.5f, ((ViewportPosition.y) * CanvasRect.sizeDelta.y) - CanvasRect.sizeDelta.y * 0.5f);
		case PositionSet.right:
			return new Vector2 (((ViewportPosition.x + distanceY) * CanvasRect.sizeDelta.x) - CanvasRect.sizeDelta.x * 0.5f, ((ViewportPosition.y) * CanvasRect.sizeDelta.y) - CanvasRect.sizeDelta.y * 0.5f);
		case PositionSet.up:
			return new Vector2 ((ViewportPosition.x * CanvasRect.sizeDelta.x) - CanvasRect.sizeDelta.x * 0.5f, ((ViewportPosition.y + distanceY) * CanvasRect.sizeDelta.y) - CanvasRect.sizeDelta.y * 0.5f);

		case PositionSet.down:
			return new Vector2 ((ViewportPosition.x * CanvasRect.sizeDelta.x) - CanvasRect.sizeDelta.x * 0.5f, ((ViewportPosition.y - distanceY) * CanvasRect.sizeDelta.y) - CanvasRect.sizeDelta.y * 0.5f);
		default:
			return Vector2.zero;
		}
	}
}
