using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a paint-mixing step. StartBehavior moves the camera to a fixed view, blocks picking and
/// running, and turns on tap handling. While tapCheck is set, a click on the blue or yellow bucket
/// within three units tips that bucket and shows its pour effect for a while. Each tap starts
/// coroutines that share the check flags. Once both colours are poured, the last bucket coroutine
/// restores the camera and controls, makes the green bucket pickable and advances the objective.
/// </summary>
public class PaintTask : MonoBehaviour
{
    public GameObject blueBucket, yellowBucket, greenBucket;
    public GameObject camPos;
    public bool tapCheck;

    bool blueCheck, yellowCheck;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(tapCheck)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // The ray length of 3 limits taps to buckets close to the camera at camPos.
                if (Physics.Raycast(ray, out hit, 3))
                {
                    if (hit.transform.gameObject.name == "PaintBucketBlue")
                    {
                        blueBucket.GetComponent<Animator>().SetBool("turnBucket", true);
                        blueCheck = true;
                        // The effect child is shown after one second and hidden after two.
                        // changeBucket resets the tip animation at the two-second mark as well.
                        StartCoroutine(StartStopPaintEffect(blueBucket, true, 1));
                        StartCoroutine(StartStopPaintEffect(blueBucket, false, 2));
                        StartCoroutine(changeBucket(blueBucket));
                    }
                    else if (hit.transform.gameObject.name == "PaintBucketYellow")
                    {
                        yellowBucket.GetComponent<Animator>().SetBool("turnBucket", true);
                        yellowCheck = true;
                        StartCoroutine(StartStopPaintEffect(yellowBucket, true, 1));
                        StartCoroutine(StartStopPaintEffect(yellowBucket, false, 2));
                        StartCoroutine(changeBucket(yellowBucket));
                    }
                }
            }
        }
    }


    public void StartBehavior()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        Camera.main.GetComponent<SmoothFollow>().Free = true;
        Camera.main.transform.position = camPos.transform.position;
        Camera.main.transform.localEulerAngles = camPos.transform.localEulerAngles;
        // Translate works in the player's local space by default, so this moves the player one
        // unit backward from its own facing.
        GameObject.FindGameObjectWithTag("Player").transform.Translate(Vector3.back);
        FindObjectOfType<InteractionManager>().isBussyinPicking = true;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);
        tapCheck = true;
    }

    IEnumerator changeBucket(GameObject g)
    {
        yield return new WaitForSeconds(2);
        // Clearing loop lets the effect stop emitting after its current cycle.
        g.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().loop = false;
        g.GetComponent<Animator>().SetBool("turnBucket", false);
         
        // tapCheck is cleared before the wait. This stops taps from being handled, and stops the
        // other bucket's coroutine from finishing the step a second time.
        if(yellowCheck && blueCheck && tapCheck)
        {
            tapCheck = false;
            yield return new WaitForSeconds(1);
            StopBehavior();
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }

    IEnumerator StartStopPaintEffect(GameObject g,bool value,float time)
    {
        yield return new WaitForSeconds(time);
        g.transform.GetChild(0).gameObject.SetActive(value);
    }

    void StopBehavior()
    {
        greenBucket.GetComponent<BoxCollider>().enabled = true;
        // The first child's texture is replaced with the second child's texture.
        greenBucket.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().material.mainTexture = 
            greenBucket.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().material.mainTexture;
        FindObjectOfType<InteractionManager>().isBussyinPicking = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, true);
        Camera.main.GetComponent<SmoothFollow>().Free = false;
    }
}
