using UnityEngine;
using UnityEngine.UI; //This allows is access to UI elements

public class SwitchColor : MonoBehaviour
{
    //These are our public variables
    public Color intialColor;
    public Color targetColor;
    public Image image;
    private bool calledInter;
    private bool calledInter2;
 
    // Use this for start
    void Start()
    {
        calledInter = calledInter2 = false;
    }
 
    // Update is called once per frame
    void Update()
    {
        // The two flags start each fade once per crossing of the 0.3 scale mark, not every frame.
        // On the first frame one branch always runs.
        if (image.transform.localScale.x > 0.3f && !calledInter) { 
            // Fades over 0.2 seconds, ignores timeScale and leaves alpha alone.
            image.CrossFadeColor(targetColor, 0.2f, true, false);
            calledInter = true;
            calledInter2 = false;
        } else if (image.transform.localScale.x <= 0.3f && !calledInter2)
        {  //this is the function to change the color of the image

            image.CrossFadeColor(intialColor, 0.2f, true, false);

            calledInter = false;
            calledInter2 = true;
        }
    }
}
