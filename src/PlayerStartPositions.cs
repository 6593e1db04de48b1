/*
 * At Start a random index into Pos is chosen, but only for levels other than 0, 1 and 2, which
 * keep index 0.
 */
using UnityEngine;

public class PlayerStartPositions : MonoBehaviour
{

    public Transform[] Pos;

    int startIndex = 0;

    void Start()
    {
        if (Constants.selectedLevel != 0 && Constants.selectedLevel != 1 && Constants.selectedLevel != 2)
        {
            startIndex = Random.Range(0, Pos.Length);
        }
        else if (Constants.selectedLevel == 2)
        {
        }
    }
}
