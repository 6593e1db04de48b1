/*
 * Three seconds after `Start`, spawns NPC prefabs from `populationObject`, each one `Frequency`
 * times. It skips the prefab whose name matches the saved "PlayerChar" choice. Each NPC takes a
 * random spawn point that is then removed from the list, so no two NPCs share a point. Spawned
 * objects are collected in `family`.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class FamilyManager : SingletonForScripts<FamilyManager>
{

    public PopulationObject[] populationObject;

    public List<GameObject> family;

    public List<Transform> spawnPositions;
    void Start()
    {
        Invoke("InstantiatePopulation", 3f);
        // `family` is created here, after the `Invoke` call, but spawning runs 3 seconds later, so
        // the list already exists by then.
        family = new List<GameObject>();
    }

    void InstantiatePopulation()
    {
        for (int i = 0; i < populationObject.Length; i++)
        {
            for (int j = 0; j < populationObject[i].Frequency; j++)
            {
              
                // For choice 0 any "VirtualKidsBoy" NPC is skipped, for 1 "VirtualKidsGirl", and
                // for 2 "VirtualKidsDad"; other prefabs spawn as usual.
                if (PlayerPrefs.GetInt("PlayerChar") == 0 && populationObject[i].NPC.name.Contains("VirtualKidsBoy"))
                {
                    continue;
                }
                else if (PlayerPrefs.GetInt("PlayerChar") == 1 && populationObject[i].NPC.name.Contains("VirtualKidsGirl"))
                {
                    continue;
                }
                else if(PlayerPrefs.GetInt("PlayerChar") == 2 && populationObject[i].NPC.name.Contains("VirtualKidsDad"))
                {
                    continue;
                }
               
                family.Add(Instantiate(populationObject[i].NPC, GetSpawnPosition(), Quaternion.identity));
            }
        }


    }

    Vector3 GetSpawnPosition()
    {
        // Picks a point and removes it from the list. The list therefore needs at least as many
        // points as NPCs spawned in total.
        int index = UnityEngine.Random.Range(0, spawnPositions.Count);
        Vector3 tPos = spawnPositions[index].position;
        spawnPositions.RemoveAt(index);
        return tPos;
    }
}
