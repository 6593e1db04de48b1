/*
 * Detects mouse or touch swipes. It records the pointer position on press and compares it with the
 * position on release, and sets `Direction` only in the frame the button is released. Other
 * scripts reach the single instance through `Instance` and ask with `IsSwiping`.
 */
using UnityEngine;

public class SwipeManager : MonoBehaviour
{

    Vector3 touchPosition;
    static SwipeManager instance;
    float swipeResistanceX = 100f,swipeResistanceY =50f;
    public SwipeDirection Direction
    {
        get;
        set;
    }
    public static SwipeManager Instance { get => instance;}

    void Start()
    {
        // `Instance` stays null until this object's `Start` has run.
        instance = this;
    }

    void Update()
    {
        // Reset every frame, so a swipe can be seen only during the frame of release.
        Direction = SwipeDirection.None;

        if (Input.GetMouseButtonDown(0))
        {
            touchPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Start minus end, so a negative x means the pointer moved right. Example: press at
            // (100,100) and release at (300,130) gives (-200,-30), which is Right only, since 30
            // is under the 50-pixel vertical limit.
            Vector2 deltaSwipe =  touchPosition - Input.mousePosition;

            if (Mathf.Abs(deltaSwipe.x) > swipeResistanceX)
            {
                Direction |= deltaSwipe.x < 0 ? SwipeDirection.Right : SwipeDirection.Left;
            }
            if (Mathf.Abs(deltaSwipe.y) > swipeResistanceY)
            {
                Direction |= deltaSwipe.y < 0 ? SwipeDirection.Up : SwipeDirection.Down;
            }
        }
      
    }

    public bool IsSwiping(SwipeDirection dir)
    {
        // True only when every flag in `dir` is set in `Direction`.
        return (Direction & dir) == dir;
    }
}
