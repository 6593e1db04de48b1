/*
 * Moves this object along a fixed five-point route in local 2D space at 80 units per second. It
 * has no index; each frame, which region the current position falls in decides which point to head
 * for. Reaching the last point sends the object back to (67,-63) and deactivates it.
 */
using UnityEngine;

public class particle_move_along : MonoBehaviour {

    public Vector2 aPosition1 = new Vector2(67,200);
    public Vector2 aPosition2 = new Vector2(-67,200);
    public Vector2 aPosition3 = new Vector2(-67,331);
    public Vector2 aPosition4 = new Vector2(-330,331);
    public Vector2 aPosition5 = new Vector2(-330,237);

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The same step runs once on enable and then once every frame from here.
        OnEnable();
    }

    private void OnEnable()
    {
        Debug.Log("ACTIVE");
        // Traced from (67,-63): below y 200 it heads to point 1 (67,200). At y 200 it heads to
        // point 2 (-67,200), then to point 3 (-67,331), then to point 4 (-330,331). From there it
        // falls through to the final branch.
        if (transform.localPosition.y < 200)
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, aPosition1, 80 * Time.deltaTime);
        }
        else if (transform.localPosition.x > -67)
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, aPosition2, 80 * Time.deltaTime);
        }
        else if (transform.localPosition.y <331 && transform.localPosition.x > -330)
        {
            // Also covers the stretch from point 2 up to point 3, because x is then -67 and y is
            // below 331.
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, aPosition3, 80 * Time.deltaTime);
        }
        else if (transform.localPosition.x > -330)
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, aPosition4, 80 * Time.deltaTime);
        }
        else
        {
            Debug.Log("else part");
            // An exact float test works here because `MoveTowards` lands exactly on the target y
            // of 237 once within one step.
            if (transform.localPosition.y != 237)
            {
                Debug.Log("ok");
                transform.localPosition = Vector2.MoveTowards(transform.localPosition, aPosition5, 80 * Time.deltaTime);

            }
            else
            {


                // Goes back to the route start before deactivating, so the next enable starts the
                // route again from (67,-63).
                transform.localPosition = new Vector2(67, -63);
                transform.gameObject.SetActive(false);
         

            }
        }
    }
}
