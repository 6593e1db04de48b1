/*
 * Runs a four-press piano quiz. Each call to OnPianoKeyPlayed compares the pressed key with the
 * expected key and counts hits. It then picks a new random key and writes its name to a UI Text
 * found by the "KeyToPlay" tag. Start sets the first expected key to 6 ("A" in DisplayKeyName)
 * without displaying it. After the fourth press the text shows Correct or Wrong, and two seconds
 * later EndTask hands control to PianoTask on the same object.
 */
using UnityEngine;

public class PlaySequence : MonoBehaviour
{
    int KeyToPlay;
    public int correct;
    public int played;
    public bool askedGrandpa;
    public UnityEngine.UI.Text Display;

    // Start is called before the first frame update
    void Start()
    {
        correct = 0;
        played = 0;
        KeyToPlay = 6;
        askedGrandpa=false;
    }

    public void OnPianoKeyPlayed(int key)
    {
        // Presses are ignored when no object carries the tag or once four have been counted, so
        // presses after the result change nothing.
        if (GameObject.FindGameObjectWithTag("KeyToPlay") && played < 4)
        {
            Display = GameObject.FindGameObjectWithTag("KeyToPlay").GetComponent<UnityEngine.UI.Text>();
            Display.text = string.Empty;
            if (key == KeyToPlay)
            {
                correct++;
            }
            played++;
            // Integer Random.Range excludes the upper bound, so this yields 1 to 7 and case 8 of
            // DisplayKeyName is not reached from here.
            KeyToPlay = Random.Range(1, 8);
            DisplayKeyName(KeyToPlay);
            // On the fourth press the key name just written is replaced by the result text.
            if (played == 4)
            {
                // correct equals played only when all four presses matched; for example, 3 of 4
                // shows Wrong.
                if (correct == played)
                {
                    Display.text = "Correct";
                }
                else
                {
                    Display.text = "Wrong";
                }
                Invoke("EndTask", 2);
            }
        }

    }
    public void EndTask()
    {
        GetComponent<PianoTask>().EndPianoPlay();
    }

    /// <summary>
    /// A value with no case leaves Display.text as it is, which is empty after OnPianoKeyPlayed
    /// cleared it.
    /// </summary>
    void DisplayKeyName(int key)
    {
        switch (key)
        {
            case 1:
                Display.text = "C";
                break;
            case 2:
                Display.text = "D";
                break;
            case 3:
                Display.text = "E";
                break;
            case 4:
                Display.text = "F";
                break;
            case 5:
                Display.text = "G";
                break;
            case 6:
                Display.text = "A";
                break;
            case 7:
                Display.text = "B";
                break;
            case 8:
                Display.text = "C'";
                break;
        }

    }
}
