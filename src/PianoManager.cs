/*
 * Plays piano note clips for keys 1 to 8, muted when music is off in user settings. Each key press
 * is reported to a PlaySequence on the object named Piano when one is present, and the back button
 * stops music through InteractionManager.
 */
using UnityEngine;

public class PianoManager : MonoBehaviour {

	public AudioSource Source;  //Drag "audioSource" to variable in inspector
	public AudioClip[] PianoNodes;   // Piano note clips, assigned in the inspector

	// Use this for initialization
	void Start () {

        if (UserPrefs.isMusic)
        {
            Source.mute = false;
        }
        else
        {
            Source.mute = true;
        }
	}
    
	public void PlayPiano(int i)
	{
		// Key i plays clip i-1, e.g. key 3 plays PianoNodes[2]; values outside 1 to 8 play nothing
		// but are still reported below.
		switch(i)
		{

            case 1:
                Source.PlayOneShot(PianoNodes[0]);
				break;
			
			case 2:
                Source.PlayOneShot(PianoNodes[1]);
				break;

			case 3:
                Source.PlayOneShot(PianoNodes[2]);
				break;
			case 4:
                Source.PlayOneShot(PianoNodes[3]);
				break;
			case 5:
                Source.PlayOneShot(PianoNodes[4]);
				break;
			
			case 6:
                Source.PlayOneShot(PianoNodes[5]);
				break;

			case 7:
                Source.PlayOneShot(PianoNodes[6]);
				break;
			
			case 8:
                Source.PlayOneShot(PianoNodes[7]);
				break;
		}

        if (GameObject.Find("Piano").GetComponent<PlaySequence>() != null)
        {
            GameObject.Find("Piano").GetComponent<PlaySequence>().OnPianoKeyPlayed(i);
        }
	}
    
    public void BackButton()
    {
        
        if (GameObject.Find("Piano").GetComponent<PlaySequence>() != null)
        {
            // With a sequence present, music stops only once played equals 4; without one, it
            // always stops.
            if (GameObject.Find("Piano").GetComponent<PlaySequence>().played == 4)
            {
                FindObjectOfType<InteractionManager>().StopMusic();
            }
        }
        else
        {
            FindObjectOfType<InteractionManager>().StopMusic();
        }
    }
}
