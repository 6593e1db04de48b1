/*
 * Hands out random spawn positions and removes each one drawn, so no position is given twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopulationSpawner : MonoBehaviour
{
    public List<Transform> targetPositions;

    public Vector3 GetSpawnPosition()
    {
        int i = Random.Range(0, targetPositions.Count);
        Vector3 pos = targetPositions[i].position;
        targetPositions.RemoveAt(i);
        return pos;
    }
}
