/*
 * Stops this object's AudioSource on start when the sound preference is off.
 */
using UnityEngine;

public class soundcheck : MonoBehaviour
{
    void Start()
    {
        if (!UserPrefs.isSound)
        {
            this.GetComponent<AudioSource>().Stop();
        }

    }

    void Update()
    {

    }
}
