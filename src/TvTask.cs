/*
 * Toggles the TV picture object and keeps its audio in step: audio plays when the picture becomes
 * active and sound is enabled, and stops when it becomes inactive.
 */
using UnityEngine;

public class TvTask : MonoBehaviour
{
    public GameObject TvImage;
    public void SwitchOnOrOff()
   
    {
            TvImage.SetActive(!(TvImage.activeInHierarchy));
        // activeInHierarchy is also false when a parent is inactive, in which case the audio is
        // stopped.
        if (TvImage.activeInHierarchy)
        {
            
            if (UserPrefs.isSound)
                this.GetComponent<AudioSource>().Play();
        }
        else
            this.GetComponent<AudioSource>().Stop();
    }

}
