/*
 * Fills the scene with NPCs at start, but only on devices reporting more than 1600 MB of memory.
 * Each entry's NPC is instantiated Frequency times, from 0 to 100, at a spawner position and
 * parented under this object.
 */
using UnityEngine;
using UnityEngine.AI;

[System.Serializable]
public class PopulationObject
{
    public GameObject NPC;
    [Range(0, 100)]
    public int Frequency;
}

public class PopulationManager : MonoBehaviour
{
    public PopulationObject[] populationObject;
    PopulationSpawner spawner;

    private void Start()
    {
        if(SystemInfo.systemMemorySize > 1600)
        {
            spawner = FindObjectOfType<PopulationSpawner>();
            InstantiatePopulation();
        }
    }

    void InstantiatePopulation()
    {
        
        for (int i =0; i < populationObject.Length; i++)
        {
            GameObject currentObj = populationObject[i].NPC;
             for(int h =0; h < populationObject[i].Frequency; h++)
            {
                // Each spawn uses up one spawner position, so the Frequency values must not add up
                // to more than the positions available.
                GameObject obj = Instantiate(currentObj, spawner.GetSpawnPosition(), Quaternion.identity);
                obj.transform.parent = transform;
            }
        }
    }
}
