/*
 * Lets the player drag a parking-puzzle car along one axis with a 2D rigidbody. On press it hides
 * all four swipe tutorials, makes the body dynamic and records the pointer position. While
 * dragging, the velocity follows the pointer's offset from that point. On release the body turns
 * kinematic, and a vertical car's first release may show the horizontal tutorial. isReached
 * freezes the car.
 */
using UnityEngine;

public class MoveCarPuzzle_Level16 : MonoBehaviour
{ 
    public bool isHorizontal;
    public bool isReached;
  
    Rigidbody2D rigit;
    Vector3 initPos;
    void Start()
    {
        rigit = GetComponent<Rigidbody2D>();
    }

    public void ImageMouseDown()
    {
        if (FindObjectOfType<Level16_Parking>().DiffSwipeTutHorizontal.activeInHierarchy)
            FindObjectOfType<Level16_Parking>().DiffSwipeTutHorizontal.SetActive(false);

        if (FindObjectOfType<Level16_Parking>().DiffSwipeTutVertical.activeInHierarchy)
            FindObjectOfType<Level16_Parking>().DiffSwipeTutVertical.SetActive(false);


        if (FindObjectOfType<Level16_Parking>().EasySwipeTutHorizontal.activeInHierarchy)
            FindObjectOfType<Level16_Parking>().EasySwipeTutHorizontal.SetActive(false);

        if (FindObjectOfType<Level16_Parking>().EasySwipeTutVertical.activeInHierarchy)
            FindObjectOfType<Level16_Parking>().EasySwipeTutVertical.SetActive(false);

        if (!isReached)

        {
            rigit.isKinematic = false;
            // The press position is the fixed origin that the whole drag is measured from.
            initPos = Input.mousePosition;

        }
    }

    public void ImageMouseDrag()
    {
        if (!isReached)
        {
            // Speed grows with total distance from the press point rather than frame movement.
            // Dragging 40 px right gives velocity (40, 0) on a horizontal car.
            Vector3 movement = Input.mousePosition - initPos;

            if (isHorizontal)
            {
                rigit.velocity = new Vector2(movement.x, 0);
            }
            else
            {
                rigit.velocity = new Vector2(0, movement.y);
            }
        }
    }

    public void ImageMouseUp()
    {
        if (!isReached)
        {
            // Kinematic bodies ignore forces and collisions, so other cars no longer push this
            // one.
            rigit.isKinematic = true;
            if (!isHorizontal)
            {
                if (!FindObjectOfType<Level16_Parking>().horizontalTut)
                {
                    FindObjectOfType<Level16_Parking>().horizontalTut = true;
                    // The tutorial variant depends on parity: a restart count of 0 shows the Diff
                    // version and 1 shows the Easy version. horizontalTut keeps it to once.
                    if (UserPrefs.restartedCarPuzzle % 2 == 0)
                    {
                        FindObjectOfType<Level16_Parking>().DiffSwipeTutHorizontal.SetActive(true);

                    }
                    else
                    {
                        FindObjectOfType<Level16_Parking>().EasySwipeTutHorizontal.SetActive(true);
                    }
                }
            }
        }
    }
}
