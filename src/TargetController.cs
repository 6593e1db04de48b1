/*
 * Keeps a UI element beside a world object by projecting the object through Camera.main into
 * viewport space, offsetting it by distance on the side named by current_set, and converting that
 * into an anchored position on the parent canvas. This only works for Screen Space Overlay
 * canvases. When the result leaves the canvas on one axis, only the other axis is updated, so the
 * element slides along the edge.
 */
using UnityEngine;

public class TargetController : MonoBehaviour 
{
	public Position current_set;
	public Transform _object;
	/// <summary>
	/// Offset in viewport units, fractions of the canvas width or height.
	/// </summary>
	public float distance;

	private Vector3 ViewportPosition;
    private RectTransform CanvasRect;

	public void Start()
    {
		// The parent must be the canvas itself. Update reads both its RectTransform size and its
		// Canvas component.
		CanvasRect = base.transform.parent.GetComponent<RectTransform>();
    }

	public void SetDialog(GameObject target, Position stringPosition)
	{
		// Fetched again here so SetDialog works even when called before Start.
		CanvasRect = base.transform.parent.GetComponent<RectTransform>();
		_object = target.transform;
		current_set = stringPosition;
	}
		
	void Update () 
	{
		if (!_object)
		{
			return;
		}
		if (_object != null)
		{
			if(CanvasRect.GetComponent<Canvas>().renderMode==RenderMode.ScreenSpaceOverlay)
			{
				ViewportPosition= Camera.main.WorldToViewportPoint(_object.position);
				Vector2 temp= WorldPosition(current_set);

				// temp is centred on the canvas, so adding half the size gives a 0 to size range.
				// This block applies when both axes are inside.
				if (temp.x+CanvasRect.sizeDelta.x/2 < CanvasRect.sizeDelta.x )
				{
					if (temp.x+CanvasRect.sizeDelta.x/2>0)
					{
						if (temp.y+CanvasRect.sizeDelta.y/2 < CanvasRect.sizeDelta.y )
						{
							if (temp.y+CanvasRect.sizeDelta.y/2 > 0)
							{
								GetComponent<RectTransform>().anchoredPosition=temp;
							}
						}
					}
				}

				// X inside, y above the top: only x follows the target.
				if (temp.x+CanvasRect.sizeDelta.x/2 < CanvasRect.sizeDelta.x )
				{
					if (temp.x+CanvasRect.sizeDelta.x/2>0)
					{
						if (temp.y+CanvasRect.sizeDelta.y/2 > CanvasRect.sizeDelta.y )
						{
							if (temp.y+CanvasRect.sizeDelta.y/2 > 0)
							{
								GetComponent<RectTransform>().anchoredPosition = new Vector2(temp.x,GetComponent<RectTransform>().anchoredPosition.y);                            
							}
						}
					}
				}

				// X inside, y below the bottom: only x follows.
				if (temp.x+CanvasRect.sizeDelta.x/2 < CanvasRect.sizeDelta.x )
				{
					if (temp.x+CanvasRect.sizeDelta.x/2>0)
					{
						if (temp.y+CanvasRect.sizeDelta.y/2 < CanvasRect.sizeDelta.y )
						{
							if (temp.y+CanvasRect.sizeDelta.y/2 < 0)
							{
								GetComponent<RectTransform>().anchoredPosition= new Vector2(temp.x,GetComponent<RectTransform>().anchoredPosition.y);                            
							}
						}
					}
				}

				// X past the right edge, y inside: only y follows. When both axes are outside, no
				// block applies and the element stays put.
				if (temp.x+CanvasRect.sizeDelta.x/2 > CanvasRect.sizeDelta.x )
				{
					if (temp.x+CanvasRect.sizeDelta.x/2>0)
					{
						if (temp.y+CanvasRect.sizeDelta.y/2 < CanvasRect.sizeDelta.y )
						{
							if (temp.y+CanvasRect.sizeDelta.y/2 > 0)
							{
								GetComponent<RectTransform>().anchoredPosition= new Vector2(GetComponent<RectTransform>().anchoredPosition.x,temp.y);
							}
						}
					}
				}

				// X past the left edge, y inside: only y follows.
				if (temp.x+CanvasRect.sizeDelta.x/2 < CanvasRect.sizeDelta.x )
				{
					if (temp.x+CanvasRect.sizeDelta.x/2<0)
					{
						if (temp.y+CanvasRect.sizeDelta.y/2 < CanvasRect.sizeDelta.y )
						{
							if (temp.y+CanvasRect.sizeDelta.y/2 > 0)
							{
								GetComponent<RectTransform>().anchoredPosition= new Vector2(GetComponent<RectTransform>().anchoredPosition.x,temp.y);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Viewport 0 to 1 times canvas size, minus half the size. On an 800x600 canvas with viewport
	/// (0.5, 0.5), distance 0.1 and left, the result is (0.4*800-400, 0.5*600-300) = (-80, 0).
	/// </summary>
	private Vector2 WorldPosition(Position set)
	{
		switch(set)
		{
			case Position.left:
			return new Vector2((ViewportPosition.x -distance)* CanvasRect.sizeDelta.x -CanvasRect.sizeDelta.x*0.5f, ViewportPosition.y*CanvasRect.sizeDelta.y -CanvasRect.sizeDelta.y*0.5f);

			case Position.right:
			return new Vector2((ViewportPosition.x +distance)* CanvasRect.sizeDelta.x -CanvasRect.sizeDelta.x*0.5f, ViewportPosition.y*CanvasRect.sizeDelta.y -CanvasRect.sizeDelta.y*0.5f);

			case Position.up:
			return new Vector2((ViewportPosition.x*CanvasRect.sizeDelta.x -CanvasRect.sizeDelta.x*0.5f), (ViewportPosition.y+distance) * CanvasRect.sizeDelta.y -CanvasRect.sizeDelta.y*0.5f);

			case Position.down:
			   
		   return new Vector2((ViewportPosition.x*CanvasRect.sizeDelta.x -CanvasRect.sizeDelta.x*0.5f), (ViewportPosition.y-distance) * CanvasRect.sizeDelta.y -CanvasRect.sizeDelta.y*0.5f);
		}
		// Any other Position value puts the element at the canvas centre.
		return Vector2.zero;
	}
}
