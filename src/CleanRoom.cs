/*
 * Runs a tidy-up task made of toys and clover windows. NextToy walks through toys in order: it
 * turns off the collider and glow of the previous toy, turns them on for the next one and aims the
 * arrow at it. After the last toy it schedules EndLevel, which moves the player, hides the mom
 * objects and completes the task. ShowWindow grows a clover window, freezes the DAD(Clone)
 * controller and hides the HUD. CheckCorrectFlower then judges the choice; a right one leads to
 * HideFlowerWindow, which closes the window, advances the clover counter and calls NextToy. The
 * toy counter i and UserPrefs.CounterForCloversWindows advance separately, and EndLevel resets the
 * clover counter to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CleanRoom : MonoBehaviour
{
    public GameObject[] toys;
    /// <summary>
    /// Index of the next toy to enable; after a call, toys[i - 1] is the active one.
    /// </summary>
    int i;
    public GameObject[] cakeCandles;
    /// <summary>
    /// When true, finishing the toys does not schedule EndLevel.
    /// </summary>
    public bool taskEndCheck;
    public GameObject mom;
    public Transform playerPosition;
    GameObject player;
    public GameObject HandIndication;

    public GameObject[] WindowsForCloverCollection;
    
    // Use this for initialization
    void Start ()
    {
        NextToy();
        // The objective panel stays hidden for the whole task; EndLevel sets its alpha back to 1.
        SingletonForScripts<References>.Instance.Objective.GetComponent<CanvasGroup>().alpha = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void EndLevel()
    {
        // Hides every Family-tagged object whose name contains VirtualKidsMom.
        foreach (GameObject kid in GameObject.FindGameObjectsWithTag("Family"))
        {
            if (kid.name.Contains("VirtualKidsMom"))
            {
                kid.SetActive(false);
            }
        }

        player = GameObject.FindWithTag("Player");

        player.transform.position = playerPosition.position;
        player.transform.eulerAngles = playerPosition.eulerAngles;
        
        StartCoroutine(SingletonForScripts<References>.Instance.Fade.GetComponent<StartFade>().StartFading(1f));
        FindObjectOfType<QuestSystem>().TaskComplete();
        SingletonForScripts<References>.Instance.Objective.GetComponent<CanvasGroup>().alpha = 1;
        
        UserPrefs.CounterForCloversWindows = 0;
    }

    public void NextToy()
    {
        // The first call has i = 0, so nothing is disabled. After that, the toy enabled by the
        // last call is turned off.
        if (i - 1 >= 0)
        {
            Debug.Log("i-2 >= 0 is true");
            toys[i - 1].GetComponent<BoxCollider>().enabled = false; // disable previous toy
            if (toys[i - 1].transform.Find("glow")) // disable its glow
                toys[i - 1].transform.Find("glow").gameObject.SetActive(false);
        }

        // Example with 3 toys: the fourth call disables toys[2], sees i = 3 and schedules EndLevel
        // in 1 s. Because i is not incremented here, any further call disables toys[2] again and
        // schedules EndLevel again.
        if (i >= toys.Length) // end of level
        {
            if (!taskEndCheck)
            {
                Invoke("EndLevel", 1); // end level
            }
            return;
        }

        toys[i].GetComponent<BoxCollider>().enabled = true; // enable next toy
        if (toys[i].transform.Find("glow")) // enable its glow
            toys[i].transform.Find("glow").gameObject.SetActive(true);

        // The arrow is re-aimed only if a DirectionalCricle object exists.
        if (GameObject.Find("DirectionalCricle"))
        {
            GameObject.Find("DirectionalCricle")
                .gameObject.GetComponent<DirectionalArrowController>().AssignTarget(toys[i].transform);
        }
        
        // For example, the call that enables toys[0] leaves i at 1.
        i++; // incrementing the no of toys
        
        Debug.Log("Valu of I :" + i);
        
    }


    /// <summary>
    /// Scales up the window with the given index, not the one at the toy counter.
    /// </summary>
    public void ShowWindow(int index)
    {
        Debug.Log("Window Counter :" + index);
        Debug.Log("Window Counter :" + WindowsForCloverCollection[index].transform.name);
        iTween.ScaleTo(WindowsForCloverCollection[index], iTween.Hash("x", 1f, "y", 1f, "time", 1.5f, "easetype",
            iTween.EaseType.linear));
        // Player movement stays off while the window is open; HideFlowerWindow turns it back on.
        GameObject.Find("DAD(Clone)").gameObject.GetComponent<PlayerController>().enabled = false;

        SingletonForScripts<References>.Instance.HUD.GetComponent<CanvasGroup>().alpha = 0;

        StartCoroutine(ShowHand());

        // Any exception from finding the arrow controller or hiding the arrow is swallowed,
        // including a null result when no controller exists.
        try
        {
            FindObjectOfType<DirectionalArrowController>().HideArrow();
        }
        catch (System.Exception)
        {
        }
    }

    System.Collections.IEnumerator ShowHand()
    {
        yield return new WaitForSeconds(1);
        HandIndication.SetActive(true);
    }

    /// <summary>
    /// Only the exact string "Yes" counts as correct; anything else is treated as wrong. The window
    /// used is the one at UserPrefs.CounterForCloversWindows, not the index that was passed to
    /// ShowWindow.
    /// </summary>
    public void CheckCorrectFlower(string YesOrNo)
    {
        if (YesOrNo == "Yes")
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
            WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.Find("Right").gameObject
                .SetActive(true);

            HandIndication.SetActive(false);

            // The window's first three child buttons are locked so that no second answer can be
            // given while the window closes.
            WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.GetChild(0).gameObject
                .GetComponent<Button>().interactable = false;
            WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.GetChild(1).gameObject
                .GetComponent<Button>().interactable = false;
            WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.GetChild(2).gameObject
                .GetComponent<Button>().interactable = false;

            StartCoroutine(HideFlowerWindow(UserPrefs.CounterForCloversWindows));
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
            WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.Find("Wrong").gameObject
                .SetActive(true);

            StartCoroutine(HideWrongMsg());
        }
    }

    /// <summary>
    /// The counter is read when the coroutine resumes, so this hides the Wrong mark of the window
    /// current at that moment.
    /// </summary>
    System.Collections.IEnumerator HideWrongMsg()
    {
        yield return new WaitForSeconds(1.5f);
        WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.Find("Wrong").gameObject
            .SetActive(false);
    }

    System.Collections.IEnumerator HideFlowerWindow(int index)
    {
        yield return new WaitForSeconds(2);

        SingletonForScripts<References>.Instance.HUD.GetComponent<CanvasGroup>().alpha = 1;
        GameObject.Find("DAD(Clone)").gameObject.GetComponent<PlayerController>().enabled = true;

        // The window shrunk here is chosen by the toy counter (i - 1), while the buttons
        // re-enabled below are chosen by the clover counter.
        iTween.ScaleTo(WindowsForCloverCollection[i - 1], iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "easetype",
            iTween.EaseType.linear));

        WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.GetChild(0).gameObject
            .GetComponent<Button>().interactable = true;
        WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.GetChild(1).gameObject
            .GetComponent<Button>().interactable = true;
        WindowsForCloverCollection[UserPrefs.CounterForCloversWindows].transform.GetChild(2).gameObject
            .GetComponent<Button>().interactable = true;
        
        // The counter moves on before NextToy, so the next ShowWindow and answer use the following
        // window.
        UserPrefs.CounterForCloversWindows++;
        
        NextToy();
    }
    
}
