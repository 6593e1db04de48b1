/*
 * Global access point for the car spawner. RemoveAllCars shifts it 10000 units along local x, and
 * EnableCarSpawner returns it to local zero.
 */
using UnityEngine;

public class ITSCarSpawnerController : MonoBehaviour
{
    static ITSCarSpawnerController instance;
    public static ITSCarSpawnerController Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public void RemoveAllCars(float delay = 0)
    {
        transform.localPosition = Vector3.right * 10000;
        // Cancels any pending re-enable, so the latest call decides. A delay of 0 or less leaves
        // the spawner moved until EnableCarSpawner is called.
        CancelInvoke("EnableCarSpawner");
        if (delay > 0)
            Invoke("EnableCarSpawner", delay);
    }

    public void EnableCarSpawner()
    {
        transform.localPosition = Vector3.zero;
    }
}
