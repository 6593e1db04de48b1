/*
 * Moves this object along one of four waypoint paths in local 2D space. The first `house` flag
 * that is true chooses the path. `loop_count` indexes the next waypoint, and `Update` steps toward
 * it at `speed` units per second until it is within 0.1, then moves on. After the last waypoint
 * the object goes back to the path's start, hides `particles`, and clears every flag with
 * `reset_bool`, which stops movement until a flag is set again. `OnEnable` resets the route
 * whenever the object is enabled.
 */
using UnityEngine;

public class move_particles : MonoBehaviour {


    public Transform[] path1;
    public Transform[] path2;
    public Transform[] path3;
    public Transform[] path4;

    public Transform particles;

    public float dist;
    public float speed = 400;
    /// <summary>
    /// Starts at 1 because the object is placed on waypoint 0 and heads for waypoint 1.
    /// </summary>
    private int loop_count = 1;

    public bool house1;
    public bool house2;
    public bool house3;
    public bool house4;

    void reset_bool()
    {
        house1 = false;
        house2 = false;
        house3 = false;
        house4 = false;
        // Also turns off the AudioSource on the object named "spark", so that sound ends with the
        // route.
        GameObject.Find("spark").GetComponent<AudioSource>().enabled = false;
    }
    private void OnEnable()
    {
      
    
        loop_count = 1;
        // Always starts from the first point of `path1`, whichever house flag is set.
        transform.localPosition = path1[0].localPosition;
        if (house1)
        {
            // `dist` keeps only the latest distance; `Update` recalculates it every frame, so this
            // value is just its starting state.
            dist = Vector2.Distance(transform.localPosition, path1[loop_count].localPosition);
            
        }
        else if (house2)
        {
            dist = Vector2.Distance(transform.localPosition, path2[loop_count].localPosition);
            
        }
        else if (house3)
        {
            dist = Vector2.Distance(transform.localPosition, path3[loop_count].localPosition);
            
        }
        else if (house4)
        {
            dist = Vector2.Distance(transform.localPosition, path4[loop_count].localPosition);
            
        }


    }

    
    void Update () {
        // Flags are checked in order house1 to house4, so if several are true only the first is
        // used.
        if (house1)
        {
            if (loop_count < path1.Length)
            {
                dist = Vector2.Distance(transform.localPosition, path1[loop_count].localPosition);

                // Within 0.1 units the waypoint counts as reached. The index moves on this frame
                // and movement resumes toward the next point on the following frame.
                if (dist < 0.1f)
                {
                    loop_count++;
                }
                else
                {
                    moveAhead();
                }
            }
            else
            {
                // Snaps back to the route's first point and ends the run; with all flags cleared,
                // `Update` does nothing afterwards.
                transform.localPosition = path1[0].localPosition;
                particles.gameObject.SetActive(false);
                reset_bool();
            }
        }
        else if (house2)
        {
            if (loop_count < path2.Length)
            {
                dist = Vector2.Distance(transform.localPosition, path2[loop_count].localPosition);

                if (dist < 0.1f)
                {
                    loop_count++;
                }
                else
                {
                    moveAhead();
                }
            }
            else
            {
                transform.localPosition = path2[0].localPosition;
                particles.gameObject.SetActive(false);
                reset_bool();
            }
        }
        else if (house3)
        {
            if (loop_count < path3.Length)
            {
                dist = Vector2.Distance(transform.localPosition, path3[loop_count].localPosition);

                if (dist < 0.1f)
                {
                    loop_count++;
                }
                else
                {
                    moveAhead();
                }
            }
            else
            {
                transform.localPosition = path3[0].localPosition;
                particles.gameObject.SetActive(false);
                reset_bool();
            }
        }
        else if (house4)
        {
            if (loop_count < path4.Length)
            {
                dist = Vector2.Distance(transform.localPosition, path4[loop_count].localPosition);

                if (dist < 0.1f)
                {
                    loop_count++;
                }
                else
                {
                    moveAhead();
                }
            }
            else
            {
                transform.localPosition = path4[0].localPosition;
                particles.gameObject.SetActive(false);
                reset_bool();
            }
        }




    }

    void moveAhead()
    {
        if (house1)
        {
            // `MoveTowards` never overshoots. At `speed` 400 and 0.02 s per frame the object moves
            // at most 8 units a frame, landing exactly on the waypoint when closer than that.
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, path1[loop_count].localPosition, speed * Time.deltaTime);
        }
        else if (house2)
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, path2[loop_count].localPosition, speed * Time.deltaTime);
        }
        else if (house3)
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, path3[loop_count].localPosition, speed * Time.deltaTime);
        }
        else if (house4)
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, path4[loop_count].localPosition, speed * Time.deltaTime);
        }
    }




}
