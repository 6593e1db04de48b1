/*
 * Runs the character-choice screen. The left and right buttons switch between two preview models
 * and set `currentChar` to 0 or 1. `Play` saves that number to PlayerPrefs under "PlayerChar",
 * where other scripts read it back. It then opens the level-select prefab and removes this menu.
 * `BackBtn` returns to the main-menu prefab instead, and every button plays the click sound first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour {


    public GameObject boy;
    public GameObject girl;

    public Button left;
    public Button right;

    /// <summary>
    /// Holds the saved character index: 0 after `LeftBtn`, 1 after `RightBtn`.
    /// </summary>
    int currentChar;
    // Use this for initialization
    void Start () {

        // Defaults to 0, so pressing Play without touching either arrow saves 0.
        currentChar = 0;

    }


    public void Play()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
        Debug.Log("Current Char : " + currentChar);
        // Stores the choice under the "PlayerChar" key, which `DumyPlayerChanger` and
        // `FamilyManager` read when choosing models and NPCs.
        PlayerPrefs.SetInt("PlayerChar", currentChar);
        PlayerPrefs.Save();
        // Opens level select before this object is destroyed at the end of the method.
        LevelSelectionMenu();
        GetComponent<Canvas>().enabled = false;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("CharacterSelect:Play");
        Destroy(gameObject);
    }




    public void BackBtn()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
        Instantiate(Resources.Load("ui_winterStory/mainMenu_winter"));
        // Sets time back to normal speed in case an earlier screen slowed or paused it.
        Time.timeScale = 1;
        Destroy(this.gameObject);
    }

    public void LeftBtn()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
        // Each arrow disables itself and enables the other, so only the unselected side can be
        // pressed.
        left.interactable = false;
        right.interactable = true;
        girl.SetActive(false);
        boy.SetActive(true);
        currentChar = 0;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("CharacterSelect:Boy");
    }
    public void RightBtn()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
        right.interactable = false;
        left.interactable = true;
        boy.SetActive(false);
        girl.SetActive(true);
        currentChar = 1;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("CharacterSelect:Girl");
    }


    void LevelSelectionMenu()
    {
        // Removes an existing menu tagged "PlayerSelectionMenu" before the level-select prefab is
        // added.
        if (GameObject.FindWithTag("PlayerSelectionMenu"))
        {
            Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
        }

        Instantiate(Resources.Load("ui_winterStory/winterStory_levelselect"));
    }
}
