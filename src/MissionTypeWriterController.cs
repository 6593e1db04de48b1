/*
 * Types out a mission description one character at a time on a canvas, shows a close button, and
 * then destroys itself. In level 1 each destruction updates a shared counter on References, and
 * every second destruction sets CheckForRoomDecorate. onBtnClick ends the display early by hiding
 * the canvas and stopping the typing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionTypeWriterController : MonoBehaviour {

	[SerializeField]
	private Text levelPrintText;

	private string[] LEVEL_DESCRIPTION;

    public GameObject closeButton;

    public MissionTypeWriterController()
    {

    }
	void Start ()
    {
        MissionTypeWriterController[] t_MissionTypeWriter = FindObjectsOfType<MissionTypeWriterController>();
        // Starting at index 1 closes every writer except the first one returned, so only one stays
        // visible when several exist. The one kept may not be this one.
        for (int i = 1; i < t_MissionTypeWriter.Length; i++)
        {
            t_MissionTypeWriter[i].onBtnClick();
        }
        closeButton.SetActive(false);
	}


	public IEnumerator TypeWriter(string stringlevelText)
    {
		int index = 0;

		string typedText = string.Empty;
        // Empty text hides the canvas at once.
        if(stringlevelText == string.Empty)
        {
            onBtnClick();
        }

		while (index < stringlevelText.Length) 
        {
            typedText += stringlevelText[index++];
			levelPrintText.text = typedText;
			// A 40-character text takes about 3.6 s to type. The close button appears 1.5 s after
			// that, and the object is destroyed 5 s later.
			yield return new WaitForSeconds (0.09f);
		}

        yield return new WaitForSeconds(1.5f);
        closeButton.SetActive(true);

        yield return new WaitForSeconds (5f);

		if (this.gameObject) 
        {
			Destroy (this.gameObject);
		}

	}

    void OnDestroy()
    {
        // The counter goes from 0 to 1 on the first destruction. On the second destruction it
        // reads 1, so the flag is set and the counter returns to 0.
        if (Constants.selectedLevel == 1 && SingletonForScripts<References>.Instance.count == 1)
        {
            SingletonForScripts<References>.Instance.CheckForRoomDecorate = true;
            SingletonForScripts<References>.Instance.count = 0;
        }
        else if (Constants.selectedLevel == 1)
        {
            SingletonForScripts<References>.Instance.count++;
        }
    }

    public void onBtnClick()
    {
        StopAllCoroutines();
        GetComponent<Canvas>().enabled = false;
    }
}
