/*
 * Toggles a checklist panel: each press flips the visibility flag, plays the ITweenMagic movement
 * forward or in reverse, and swaps the button's normal and pressed sprites to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class Checklist : MonoBehaviour {

	private ITweenMagic itm;
	public Sprite openSprite;
	public Sprite openSpriteP;
	public Sprite closeSprite;
	public Sprite closeSpriteP;
	public GameObject checklistButton;
	/// <summary>
	/// Starts true, so the first press hides the panel.
	/// </summary>
	private bool isVisible = true;


	void Awake() {
		itm = GetComponent<ITweenMagic>();
	}



	public void OnButtonPressed() {

		if (isVisible) {
			isVisible = false;
			itm.PlayReverseUIMovement();
			checklistButton.GetComponent<Image>().sprite = openSprite;
			// SpriteState is a struct, so it is copied, edited and assigned back to take effect.
			SpriteState state = checklistButton.GetComponent<Button>().spriteState;
			state.pressedSprite = openSpriteP;
			checklistButton.GetComponent<Button>().spriteState = state;
		} else {
			isVisible = true;
			itm.PlayForwardUIMovement();
			checklistButton.GetComponent<Image>().sprite = closeSprite;
			SpriteState state = checklistButton.GetComponent<Button>().spriteState;
			state.pressedSprite = closeSpriteP;
			checklistButton.GetComponent<Button>().spriteState = state;
		}
		
	}

}
