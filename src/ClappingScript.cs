using UnityEngine;

/// <summary>
/// Toggles the "Claping" animator bool every `time` seconds, forever.
/// </summary>
public class ClappingScript : MonoBehaviour
{
    public float time;
    Animator MyAnimator;

    // Start is called before the first frame update
    void Start()
    {
        MyAnimator = GetComponent<Animator>();
        // With time = 0 Invoke runs on the next frame, so the bool flips every frame.
        Invoke("Clapping", time);
    }
    void Clapping()
    {
        if (MyAnimator.GetBool("Claping") == true)
        {
            MyAnimator.SetBool("Claping", false);
        }
        else
        {
            MyAnimator.SetBool("Claping", true);
        }
        Invoke("Clapping", time);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
