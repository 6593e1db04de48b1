using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShellTests : SceneTest
{
    [Fact]
    public void BootLoadsPluginsAndShowsTheSplash()
    {
        // Starts inactive so that the assertion after loading shows that loading the intro turned
        // it on.
        GameObject splash = null;
        Engine.RegisterScene("Intro", () =>
        {
            splash = Make("Splash");
            splash.SetActive(false);
            var intro = Make("Intro").AddComponent<IntroMoviePlayer>();
            // The expected log line "Movie Intro.mp4" is this name with ".mp4" appended.
            Set(intro, "movieFileName", "Intro");
            Set(intro, "originalSplash", splash);
        });
        // Registered so that the intro's switch has a scene to load.
        Engine.RegisterScene("Plugins", () => Make("PlatformManager").AddComponent<PlatformManager>());
        Engine.Load("Intro");

        Assert.True(splash.activeSelf);
        Assert.Contains("Movie Intro.mp4", Engine.Logs);
        // A single frame is enough for the intro to hand over to the Plugins scene.
        Engine.Frame();
        Assert.Equal("Plugins", SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<PlatformManager>());
    }

    [Fact]
    public void MainMenuFillsEachLevelsStarsFromItsCount()
    {
        // Counts 0 to 3 give fills 0, 0.33, 0.66 and 1: three stars read 1, not 0.99.
        UserPrefs.LevelsStars = new[] { 0, 1, 2, 3 };
        MainMenuListener menu = null;
        Build(() =>
        {
            menu = Make("Menu").AddComponent<MainMenuListener>();
            menu.BrightStarsForAllLevels = new Image[4];
            for (int i = 0; i < 4; i++)
            {
                menu.BrightStarsForAllLevels[i] = Make("Star" + i, null, typeof(RectTransform)).AddComponent<Image>();
                // The 0.5 preset means every star, including the zero-count one, must be
                // overwritten to pass.
                menu.BrightStarsForAllLevels[i].fillAmount = 0.5f;
            }
        });
        Engine.Run(5f);

        Assert.Equal(new[] { 0f, 0.33f, 0.66f, 1f }, System.Array.ConvertAll(menu.BrightStarsForAllLevels, s => s.fillAmount));
    }

    [Fact]
    public void CharacterSelectionStoresTheChoiceAndOpensLevelSelect()
    {
        Prefab("ui_winterStory/winterStory_levelselect");
        CharacterSelection selection = null;
        Build(() =>
        {
            var canvas = Make("CharacterSelection", null, typeof(RectTransform), typeof(Canvas));
            selection = canvas.AddComponent<CharacterSelection>();
            selection.boy = Make("Boy");
            selection.girl = Make("Girl");
            selection.left = Make("Left", null, typeof(RectTransform)).AddComponent<Button>();
            selection.right = Make("Right", null, typeof(RectTransform)).AddComponent<Button>();
        });
        // One frame lets the selection's start-up run before any button is pressed.
        Engine.Frame();

        // Right then Left returns to the boy, so the left button is disabled at the first
        // character. Right again shows the girl and disables the right button, so there are only
        // two characters.
        selection.RightBtn();
        selection.LeftBtn();
        Assert.True(selection.boy.activeSelf);
        Assert.False(selection.girl.activeSelf);
        Assert.False(selection.left.interactable);
        selection.RightBtn();
        Assert.False(selection.boy.activeSelf);
        Assert.False(selection.right.interactable);
        selection.Play();
        // The -1 default makes a missing key fail, and 1 is the girl's index.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerChar", -1));
        Engine.Frame();
        Assert.NotNull(GameObject.Find("winterStory_levelselect(Clone)"));
        // Unity's overloaded == reports a destroyed component as null, so this checks that Play
        // removed the selection screen.
        Assert.True(selection == null);
    }
}
