/*
 * Runs a drag-and-drop puzzle of eight named UI pieces. Drag moves the selected piece to the
 * pointer. OnDrop snaps the piece onto its matching _place object when the two are under 20 units
 * apart, playing a sound and setting that piece's flag; otherwise it returns the piece to its
 * anchor. Update sets complete_homework.task_done once all eight flags are true, and the minimap
 * is hidden at start through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class manage_DRAG_N_DROP : MonoBehaviour {

	public GameObject tutorial;
	GameObject current_obj;
	GameObject mapObj;
	GameObject pausebtn;
	float dist;
	/// <summary>
	/// One flag per piece, set on a successful snap and never cleared here, so dropping a placed
	/// piece far away again does not undo it.
	/// </summary>
	bool bird;
	bool squirrel;
	bool cloud;
	bool window;
	bool fence;
	bool ladder;
	bool lac;
	bool tyre;
	void Start () 
	{
		mapObj = GameObject.Find ("MiniMapUI");
		// Alpha, blocksRaycasts and interactable are all cleared, so the minimap is invisible and
		// cannot receive pointer input.
		mapObj.GetComponent<CanvasGroup>().alpha=0;
		mapObj.GetComponent<CanvasGroup>().blocksRaycasts=false;
		mapObj.GetComponent<CanvasGroup>().interactable=false;

	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (bird  && squirrel  && cloud  && window  && fence  && ladder  && lac  && tyre ) {
			// Once set, task_done is written again each frame, since nothing here clears the
			// flags.
			complete_homework.task_done = true;
		}
	}
	public void Drag()
	{
		// The first drag hides the tutorial; later drags skip this because it is no longer active
		// in the hierarchy.
		if(tutorial.activeInHierarchy)
		{
			tutorial.SetActive(false);
		}

		// The piece is chosen by the name of the EventSystem's selected object, then looked up
		// again with GameObject.Find. A selected object whose name matches none of the eight
		// leaves current_obj unchanged.
		if(EventSystem.current.currentSelectedGameObject.name == "bird")
		{
			current_obj = GameObject.Find("bird");
			// The pointer's screen position becomes the piece's transform position, so pieces and
			// their _place targets are compared in the same screen coordinates.
			current_obj.transform.position = Input.mousePosition;
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "squirrel")
		{
			current_obj = GameObject.Find("squirrel");
			current_obj.transform.position = Input.mousePosition;
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "cloud")
		{
			current_obj = GameObject.Find("cloud");
			current_obj.transform.position = Input.mousePosition;
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "window")
		{
			current_obj = GameObject.Find("window");
			current_obj.transform.position = Input.mousePosition;
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "fence")
		{
			current_obj = GameObject.Find("fence");
			current_obj.transform.position = Input.mousePosition;
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "ladder")
		{
			current_obj = GameObject.Find("ladder");
			current_obj.transform.position = Input.mousePosition;
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "lac")
		{
			current_obj = GameObject.Find("lac");
			current_obj.transform.position = Input.mousePosition;
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "tyre")
		{
			current_obj = GameObject.Find("tyre");
			current_obj.transform.position = Input.mousePosition;
		}
	}
	public void OnDrop()
	{
		// OnDrop uses current_obj from the last Drag and the same selected object, so each drop
		// must follow a drag of that piece.
		if(EventSystem.current.currentSelectedGameObject.name=="bird")
		{
			GameObject target_point = GameObject.Find("bird_place");
			// For example, a drop 15 units from bird_place snaps, and one 25 units away resets.
			dist = Vector3.Distance (current_obj.transform.position,target_point.transform.position);
			if(dist < 20f)
			{
				// A close drop copies the target's position exactly, so the piece lands on its
				// place.
				current_obj.transform.position = target_point.transform.position;
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WoodenVD);
				bird=true;
			}
			else
			{
				// A miss sets the anchored position to zero, putting the piece back at its anchor
				// point.
				current_obj.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			}
		}
		else if(EventSystem.current.currentSelectedGameObject.name=="squirrel")
		{
			GameObject target_point = GameObject.Find("squirrel_place");
			dist = Vector3.Distance (current_obj.transform.position,target_point.transform.position);
			if(dist < 20f)
			{
				current_obj.transform.position = target_point.transform.position;
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WoodenVD);
				squirrel=true;
			}
			else
			{
				current_obj.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			}
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "cloud")
		{
			GameObject target_point = GameObject.Find("cloud_place");
			dist = Vector3.Distance (current_obj.transform.position,target_point.transform.position);
			if(dist < 20f)
			{
				current_obj.transform.position = target_point.transform.position;
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WoodenVD);
				cloud=true;
			}
			else
			{
				current_obj.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			}
		}
		else if(EventSystem.current.currentSelectedGameObject.name=="window")
		{
			GameObject target_point = GameObject.Find("window_place");
			dist = Vector3.Distance (current_obj.transform.position,target_point.transform.position);
			if(dist < 20f)
			{
				current_obj.transform.position = target_point.transform.position;
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WoodenVD);
				window=true;
			}
			else
			{
				current_obj.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			}
		}
		else if(EventSystem.current.currentSelectedGameObject.name == "fence")
		{
			GameObject target_point = GameObject.Find("fence_place");
			dist = Vector3.Distance (current_obj.transform.position,target_point.transform.position);
			if(dist < 20f)
			{
				current_obj.transform.position = target_point.transform.position;
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WoodenVD);
				fence=true;
			}
			else
			{
				current_obj.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			}
		}
		else if(EventSystem.current.currentSelectedGameObject.name=="ladder")
		{
			GameObject target_point = GameObject.Find("ladder_place");
			dist = Vector3.Distance (current_obj.transform.position,target_point.transform.position);
			if(dist < 20f)
			{
				current_obj.transform.position = target_point.transform.position;
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WoodenVD);
				ladder=true;
			}
			else
			{
				current_obj.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			}
		}
		else if(EventSystem.current.currentSelectedGameObject.name=="lac")
		{
			GameObject target_point = GameObject.Find("lac_place");
			dist = Vector3.Distance (current_obj.transform.position,target_point.transform.position);
			if(dist < 20f)
			{
				current_obj.transform.position = target_point.transform.position;
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WoodenVD);
				lac=true;
			}
			else
			{
				current_obj.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			}
		}
		else if(EventSystem.current.currentSelectedGameObject.name=="tyre")
		{
			GameObject target_point = GameObject.Find("tyre_place");
			dist = Vector3.Distance (current_obj.transform.position,target_point.transform.position);
			if(dist < 20f)
			{
				current_obj.transform.position = target_point.transform.position;
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WoodenVD);
				tyre=true;
			}
			else
			{
				current_obj.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Forwards the pause button to MenuManager with the Pause key.
	/// </summary>
	public void onPause() {
		FindObjectOfType<MenuManager>().OnButtonPress("Pause");
	}
}
