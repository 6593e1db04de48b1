// The start: plays the host's part as Unity would. It builds the game's first scenes in code (as
// their scene files would), opens the intro, runs frames until the "Plugins" scene is in, then
// opens the main menu, runs a few seconds and prints what the game logged.
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's first scenes in code and drives frames to check the main menu's star fills,
/// the character choice and the level-select opening. Each scene's lambda runs when that scene
/// loads, so all three are registered before Engine.Build and Engine.Load. Time, scenes and frames
/// come from Engine and SceneManager, so output depends on their frame order.
/// </summary>
static class Program
{
    static void Main()
    {
        // Each log line is stamped with Time.time to two decimals.
        Engine.OnLog = line => Console.WriteLine("[" + Time.time.ToString("0.00") + "] " + line);

        Engine.RegisterScene("Intro", () =>
        {
            var splash = new GameObject("Splash");
            splash.SetActive(false);
            var intro = new GameObject("IntroMoviePlayer").AddComponent<IntroMoviePlayer>();
            Set(intro, "movieFileName", "Intro");
            // Set is needed because these fields may be non-public.
            Set(intro, "originalSplash", splash);
        });
        Engine.RegisterScene("Plugins", () =>
        {
            new GameObject("PlatformManager").AddComponent<PlatformManager>();
            var game = new GameObject("GameManager").AddComponent<GameManager>();
            game.levelCompletePanel = new GameObject("LevelComplete");
            game.levelFailPanel = new GameObject("LevelFail");
            // The panels are parented under the GameManager so they exist and go with it.
            game.levelCompletePanel.transform.SetParent(game.transform);
            game.levelFailPanel.transform.SetParent(game.transform);
            game.levelCompletePanel.SetActive(false);
            game.levelFailPanel.SetActive(false);
            var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
            sound.gamePlayEffectsSource = sound.gameObject.AddComponent<AudioSource>();
            new GameObject("GAManager").AddComponent<GAManager>();
        });
        Engine.RegisterScene("BPK_MainMenu", () =>
        {
            // One star image per saved level; each starts at 0, so a printed fill other than 0 was
            // set after the scene loaded.
            var stars = new Image[UserPrefs.LevelsStars.Length];
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = new GameObject("Stars" + (i + 1), typeof(RectTransform)).AddComponent<Image>();
                stars[i].fillAmount = 0f;
            }
            new GameObject("MainMenu").AddComponent<MainMenuListener>().BrightStarsForAllLevels = stars;
            var canvas = new GameObject("CharacterSelection", typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            var selection = canvas.AddComponent<CharacterSelection>();
            selection.boy = new GameObject("Boy");
            selection.girl = new GameObject("Girl");
            selection.left = new GameObject("Left", typeof(RectTransform)).AddComponent<Button>();
            selection.right = new GameObject("Right", typeof(RectTransform)).AddComponent<Button>();
            // No scene file wires the arrows, so their clicks are bound here.
            selection.left.onClick.AddListener(selection.LeftBtn);
            selection.right.onClick.AddListener(selection.RightBtn);
        });

        // The level-select prefab is made available under this resource path before any scene
        // loads.
        Engine.Build(() => Engine.RegisterResource("ui_winterStory/winterStory_levelselect", new GameObject("winterStory_levelselect")));
        // Levels 1 and 2 get 3 and 1 stars; the rest keep their default.
        UserPrefs.LevelsStars[0] = 3;
        UserPrefs.LevelsStars[1] = 1;
        Engine.Load("Intro");
        while (SceneManager.GetActiveScene().name != "Plugins") Engine.Frame();
        Console.WriteLine("Scene: Plugins");
        SceneManager.LoadScene("BPK_MainMenu");
        Engine.Frame();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Engine.Run(3f);
        var menu = UnityEngine.Object.FindObjectOfType<MainMenuListener>();
        for (int i = 0; i < 3; i++)
            Console.WriteLine("Level " + (i + 1) + " stars fill: " + menu.BrightStarsForAllLevels[i].fillAmount.ToString("0.00"));
        // Runs RightBtn through the listener added above.
        GameObject.Find("Right").GetComponent<Button>().onClick.Invoke();
        UnityEngine.Object.FindObjectOfType<CharacterSelection>().Play();
        // One frame lets Play take effect before the results are read.
        Engine.Frame();
        Console.WriteLine("PlayerChar after Right and Play: " + PlayerPrefs.GetInt("PlayerChar", -1));
        // Instantiated copies carry the "(Clone)" suffix, so this finds a spawned level select.
        Console.WriteLine("Level select open: " + (GameObject.Find("winterStory_levelselect(Clone)") != null));
    }

    /// <summary>
    /// Writes an instance field by name, public or private; an unknown name makes GetField return
    /// null and SetValue throw.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
