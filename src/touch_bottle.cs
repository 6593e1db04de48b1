/*
 * Lets the player tap a bottle once. The tap is ignored while `bottleSelected` is true, which it
 * is from `Start` until `prepare_cake_try` clears it. A click then casts a 3-unit ray from the
 * main camera. If it hits an object whose name contains "bottle", the flag is set again, the
 * object and its pose are stored, and its Animator is triggered with "Use".
 */
using UnityEngine;

public class touch_bottle : MonoBehaviour {


   

    public GameObject plate;

    public bool bottleSelected;

    Vector3 pos;
    Quaternion rot;
    GameObject bottle;


    
    


    // Use this for initialization
    void Start () {

        bottleSelected = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (!bottleSelected )
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // The 3.0 limit means only bottles within 3 units of the camera can be picked.
                if (Physics.Raycast(ray, out hit, 3.0f))
                {
                    if (hit.transform.name.Contains("bottle"))
                    {
                        // Setting the flag here blocks further taps until another script clears
                        // it.
                        bottleSelected = true;
                        bottle = hit.collider.gameObject;
                        pos = hit.transform.position;
                        rot = hit.transform.rotation;
                        hit.collider.gameObject.GetComponent<Animator>().SetTrigger("Use");
                        _Debug.LogError(hit.collider.gameObject.name+" <----- ");
                       
                    }
                }

            }

        }
    }
}
