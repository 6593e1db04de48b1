/*
 * When the object named PlayerCar enters this trigger, stops it and marks it reached. Calls Play
 * on Level16_Parking's difficult member when restartedCarPuzzle is even and on its easy member
 * when it is odd. Reports completion six seconds later.
 */
using UnityEngine;

public class CarReachedPuzzle_Level16 : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "PlayerCar")
        {
            other.GetComponent<MoveCarPuzzle_Level16>().isReached = true;
            other.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            if (UserPrefs.restartedCarPuzzle % 2 == 0)
                FindObjectOfType<Level16_Parking>().difficult.Play();
            else
                FindObjectOfType<Level16_Parking>().easy.Play();

            Invoke("PuzzleCompleted", 6f);
        }
    }

    void PuzzleCompleted()
    {
        FindObjectOfType<Level16_Parking>().PuzzleCompleted();
    }
}
