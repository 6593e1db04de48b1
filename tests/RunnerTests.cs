/*
 * Tests how a level runs its mission. Each completed task, after 3.1 s, removes the current task's
 * clone, spawns the next task's clone and adds one more typed description. Completing the last
 * task records three stars and opens the level-complete panel. A failed task instead plays the
 * fail sound and opens the level-fail panel, leaving no stars.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class RunnerTests : LevelTest
{
    [Fact]
    public void MissionRunsItsTasksAndCompletesTheLevel()
    {
        GameObject first = null, second = null;
        Build(() => { first = Make("FirstTask"); second = Make("SecondTask"); });
        Level(4, first, second);
        Engine.Run(0.2f);

        Assert.Equal(refs.playerPositions[0].position, Player.transform.position);
        Assert.NotNull(GameObject.Find("FirstTask(Clone)"));
        int shown = Descriptions;
        quest.TaskComplete();
        Engine.Run(3.1f);
        Assert.Null(GameObject.Find("FirstTask(Clone)"));
        Assert.NotNull(GameObject.Find("SecondTask(Clone)"));
        // Exactly one new description has appeared for the second task, counted against the
        // baseline taken before the switch.
        Assert.Equal(shown + 1, Descriptions);

        quest.TaskComplete();
        // The stars are written as soon as the final task completes, before the 4.1 s wait that
        // brings up the panel.
        Assert.Equal(3, UserPrefs.LevelsStars[4]);
        Engine.Run(4.1f);
        Assert.True(Game.levelCompletePanel.activeSelf);
        // The logged event carries 5 for level index 4, one higher than the index passed to Level.
        Assert.Contains("Design event: GamePlay:LevelComplete:5", Engine.Logs);
    }

    /// <summary>
    /// Counts live description controllers. Tests compare it to a baseline rather than to a fixed
    /// number.
    /// </summary>
    static int Descriptions { get { return Object.FindObjectsOfType<MissionTypeWriterController>().Length; } }

    [Fact]
    public void AFailedTaskEndsInLevelFailWithoutTheTour()
    {
        GameObject first = null, second = null, third = null;
        Build(() => { first = Make("FirstTask"); second = Make("SecondTask"); third = Make("ThirdTask"); });
        Level(4, first, second, third);
        quest.showTaskOnStart = false;
        AudioClip fail = new AudioClip(), won = new AudioClip();
        SoundManager sounds = SingeltonBase<SoundManager>.Instance;
        // Only these two states have clips. So the fail clip being the last one played shows that
        // TaskComplete(false) picked the LEVELFAIL entry.
        sounds.sounds = new[] { new SoundManager.Sound { state = GameManager.SoundState.LEVELFAIL, clip = fail },
            new SoundManager.Sound { state = GameManager.SoundState.LEVELCOMPLETIONSOUND, clip = won } };
        Engine.Run(0.2f);
        int shown = Descriptions;
        quest.TaskComplete();
        Engine.Run(3.1f);
        Assert.NotNull(GameObject.Find("SecondTask(Clone)"));
        Assert.Equal(shown + 1, Descriptions);
        Assert.Empty(Engine.Exceptions);

        quest.TaskComplete(false);
        Assert.Same(fail, sounds.gamePlayEffectsSource.lastPlayed);
        Engine.Run(4.1f);
        Assert.True(Game.levelFailPanel.activeSelf);
        Assert.False(Game.levelCompletePanel.activeSelf);
        // A failed task leaves level 4's stars at 0, unlike the 3 written on success.
        Assert.Equal(0, UserPrefs.LevelsStars[4]);
    }
}
