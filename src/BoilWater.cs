using UnityEngine;

/// <summary>
/// The stove of the frozen-windscreen task. Water goes in the pan first (UseBottle sets
/// addedWater), then the stove is turned on; after boilTime the jug of hot water can be picked up.
/// Throwing it on the screen (HandPosition's drop) raises OnDropped, on which Level7Manager opens
/// the window-cleaning mini-game.
/// </summary>
public class BoilWater : MonoBehaviour
{
    [HideInInspector]
    public bool addedWater;
    public GameObject flame;
    public GameObject jug;
    public float boilTime = 5f;

    public delegate void OnWaterDropped();
    public static event OnWaterDropped OnDropped;

    bool dropped;

    void Start()
    {
        // The jug can't be picked up until the water has boiled.
        jug.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// The use button at the stove. Without water it only asks for some; the stove's collider,
    /// which the use button turns off, comes back with the dialog's end so it can be used again.
    /// </summary>
    public void OnStoveTurnedOn()
    {
        if (!addedWater)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Add water in pan. ", 3f);
            Invoke("deleteDialog", 2f);
            return;
        }
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        flame.SetActive(true);
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GRILL);
        Invoke("WaterBoiled", boilTime);
    }

    void WaterBoiled()
    {
        flame.SetActive(false);
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        jug.GetComponent<BoxCollider>().enabled = true;
        if (jug.transform.Find("glow"))
            jug.transform.Find("glow").gameObject.SetActive(true);
    }

    /// <summary>
    /// The jug is thrown on the screen. The player stays put until the cleaning is over
    /// (Level7Manager frees them).
    /// </summary>
    public void WaterDroppedOnScreen()
    {
        if (dropped)
            return;
        dropped = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        if (OnDropped != null)
            OnDropped();
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Add water in pan. ", 3f);
        GetComponent<BoxCollider>().enabled = true;
    }
}
