/*
 * Plays whole levels through Game: each test starts a fresh run with Game.Play, which clears the
 * saved settings, then types further commands with Game.Then and checks the printed lines and the
 * saved PlayerPrefs. Complete fires one shot at Box1, which lights both gate lamps, then at the
 * Goal, and waits for the next level to load. Saved counters are zero-based: levelCounter 1 is
 * level 2, and lockCounter n opens levels 1 to n + 1.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// The 3.7 s wait must cover the goal animation, the stars' removal and the next level's load,
    /// since the tests look for all of them in one output.
    /// </summary>
    const string Complete = "click Fire\nhit Shot(Clone) Box1\nhit Shot(Clone) Goal\nwait 3.7\n";

    [Fact]
    public void TheGameOpensOnTheChosenLevelWithItsBackground()
    {
        // lockCounter 5 opens levels 1 to 6, so clicking 3 starts level 3, and the background
        // sprite number follows the level.
        var screen = Game.Play(Game.ToLevelMenu + "click 3\nwait 2.1", ("lockCounter", 5));
        Assert.Contains("created Level(Clone)\nMain Camera/Background: sprite background3", screen);
        Assert.Contains("Main Camera: plays gameMusic", screen);
    }

    [Fact]
    public void MusicAndSoundTogglesWorkInTheGame()
    {
        Game.Play(Game.ToGame);
        // Music off, sound off, then pause: the paused music shows music is off, and the pause
        // panel plays nothing because sound is off.
        var screen = Game.Then("click Music\nclick Sound\nclick Pause");
        Assert.Contains("Main Camera: pauses gameMusic", screen);
        Assert.Contains("Canvas/Music: sprite musicOff", screen);
        Assert.Contains("Canvas/Sound: sprite soundOff", screen);
        Assert.DoesNotContain("PausePanel: plays", screen);
        Assert.Contains("Main Camera: plays gameMusic", Game.Then("click Music"));
        // Music clicked twice is back on (0) while sound stays off (1); a saved 1 means off.
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("isMusic"), PlayerPrefs.GetInt("isSound")));
    }

    [Fact]
    public void PauseHidesTheTouchPanelAndResumes()
    {
        Game.Play(Game.ToGame);
        var screen = Game.Then("click Pause");
        Assert.Contains("PausePanel: trigger isWork", screen);
        Assert.Contains("Canvas/TouchPanel: inactive", screen);
        Assert.Contains("Canvas/TouchPanel: active", Game.Then("click Pause"));
    }

    [Fact]
    public void RestartMenuAndLevelsChangeTheScene()
    {
        Game.Play(Game.ToGame);
        var level = GameObject.Find("Level(Clone)");
        // 2.6 s lets the restart transition finish; the new Level(Clone) must be a fresh clone,
        // not the old object.
        var screen = Game.Then("click Restart\nwait 2.6");
        Assert.Contains("destroyed Level(Clone)\ncreated Level(Clone)", screen);
        Assert.NotSame(level, GameObject.Find("Level(Clone)"));
        // Menu leads to scene 0 and Levels to scene 1, each after the 2.1 s transition.
        Assert.Contains("scene 0 loaded", Game.Then("click Menu\nwait 2.1"));
        Assert.Contains("scene 1 loaded", Game.Play(Game.ToGame + "click Levels\nwait 2.1"));
    }

    [Fact]
    public void HittingTheGoalWithBothLampsLitCompletesTheLevel()
    {
        Game.Play(Game.ToGame);
        var screen = Game.Then(Complete);
        Assert.Contains("Canvas: inactive\nLevel(Clone)/Goal: trigger isWork\ncreated Stars(Clone)", screen);
        Assert.Contains("destroyed Stars(Clone)", screen);
        Assert.Contains("destroyed Level(Clone)\ncreated Level(Clone)\nMain Camera/Background: sprite background2", screen);
        // Finishing level 1 saves levelCounter 1, which is level 2, and lockCounter 1, which opens
        // level 2 in the menu.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("levelCounter"), PlayerPrefs.GetInt("lockCounter")));
        Assert.Contains("Canvas/Levels/2: interactable True", Game.Then("click Levels\nwait 2.1"));
    }

    [Fact]
    public void TheGoalWaitsForBothLampsAndTheLastLevelReloads()
    {
        Game.Play(Game.ToGame);
        // With maxBox 2, Lamp2 stays unlit after the single Box1 hit in Complete, so the goal must
        // not fire.
        Game.Get<gateLambScript>("Lamp2").maxBox = 2;
        var screen = Game.Then(Complete);
        Assert.DoesNotContain("Goal: trigger", screen);

        // lockCounter 17 opens level 18, the last; completing it reloads level 18 and leaves
        // levelCounter at 17.
        Game.Play(Game.ToLevelMenu + "click 18\nwait 2.1", ("lockCounter", 17));
        screen = Game.Then(Complete);
        Assert.Contains("Main Camera/Background: sprite background18", screen);
        Assert.Equal(17, PlayerPrefs.GetInt("levelCounter"));
    }

    [Fact]
    public void EveryFourthCompletionShowsAnInterstitial()
    {
        Game.Play(Game.ToGame);
        // All four completions run in one game; the opening interstitial falls in Game.Play's
        // output, outside these screens, so only the fourth completion shows one.
        var screens = new[] { Game.Then(Complete), Game.Then(Complete), Game.Then(Complete), Game.Then(Complete) };
        Assert.Equal(new[] { 0, 0, 0, 1 }, System.Array.ConvertAll(screens, s => Regex.Matches(s, "interstitial shown").Count));
    }
}
