using UnityEngine;

public class destroyAfter : MonoBehaviour
{
    public float secondsToDestroy;
    // Start is called before the first frame update
    void Start()
    {
        // The delay counts from Start. Zero removes the object at the end of this frame.
        Destroy(gameObject,secondsToDestroy);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
