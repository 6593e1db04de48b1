using UnityEngine;

public class placeItems_inCar : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Logs the name of the InteractionManager's ToPickUp object. It throws if this object has no
    /// InteractionManager or ToPickUp is null.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(GetComponent<InteractionManager>().ToPickUp.name); 

    }



}
