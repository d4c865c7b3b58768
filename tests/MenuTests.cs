/*
 * Checks the main menu and the level menu as a player meets them: each test starts from cleared
 * settings through Game.Play, clicks buttons, waits out transitions and reads the printed lines
 * and saved PlayerPrefs. Saved isMusic and isSound use 1 for off, and lockCounter n opens levels 1
 * to n + 1. Scene 0 is the main menu, scene 1 the level menu and scene 2 the game.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuOpensWithTheSavedSettings()
    {
        // With nothing saved, music and sound are on and the opening transition runs in reverse.
        var screen = Game.Play("");
        Assert.Contains("Menu: plays menuMusic", screen);
        Assert.Contains("Canvas/Music: sprite musicOn", screen);
        Assert.Contains("Canvas/Sound: sprite soundOn", screen);
        Assert.Contains("Transition: trigger isWorkReverse", screen);

        screen = Game.Play("", ("isMusic", 1), ("isSound", 1));
        Assert.Contains("Canvas/Music: sprite musicOff", screen);
        Assert.Contains("Canvas/Sound: sprite soundOff", screen);
        // With both off, nothing at all is played, not even a sound.
        Assert.DoesNotContain("plays", screen);
    }

    [Fact]
    public void PlayLightsTheLampsInPairsThenOpensTheLevelMenu()
    {
        var screen = Game.Play("click Play\nwait 0.5");
        Assert.Contains("Canvas/Cover: active", screen);
        // In the first 0.5 s the transition starts and lamps light in pairs from the ends, Down0
        // and Down3 before Up0 and Up3.
        Assert.Equal(new[] { "Transition", "Down0", "Down3", "Up0", "Up3" }, Regex.Matches(screen, @"(\w+): trigger isWork\n").Select(m => m.Groups[1].Value));

        // The next 0.8 s lights eight more lamps without leaving the menu; the level menu loads
        // only in the 0.8 s after that, 2.1 s in all, the wait in Game.ToLevelMenu.
        screen = Game.Then("wait 0.8");
        Assert.Equal(8, Regex.Matches(screen, @"(Down|Up)\d: trigger isWork").Count);
        Assert.DoesNotContain("scene 1", screen);
        Assert.Contains("scene 1 loaded", Game.Then("wait 0.8"));
    }

    [Fact]
    public void MusicAndSoundTogglesSwitchIconsAndAreKept()
    {
        var screen = Game.Play("click Music\nclick Sound");
        Assert.Contains("Menu: pauses menuMusic", screen);
        Assert.Contains("Canvas/Music: sprite musicOff", screen);
        Assert.Contains("Canvas/Sound: sprite soundOff", screen);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("isMusic"), PlayerPrefs.GetInt("isSound")));

        // From music off and sound off: Sound turns sound on, Music twice ends with music off, so
        // the transition sound plays while the level menu stays silent; the menuMusic play comes
        // from the first Music click.
        screen = Game.Then("click Sound\nclick Music\nclick Music\n" + Game.ToLevelMenu);
        Assert.Contains("Menu: plays menuMusic", screen);
        Assert.Contains("Transition: plays transition", screen);
        Assert.Contains("scene 1 loaded", screen);
        Assert.DoesNotContain("LevelMenu: plays", screen);
    }

    [Fact]
    public void HelpOpensAndClosesAndSwitchesLanguage()
    {
        var screen = Game.Play("click Help\nclick Turkish");
        Assert.Contains("Canvas/HelpPanel: active", screen);
        Assert.Contains("Canvas/HelpPanel/EnglishView: inactive\nCanvas/HelpPanel/TurkishView: active", screen);

        // English swaps the views back first, then Help closes the panel.
        screen = Game.Then("click English\nclick Help");
        Assert.Contains("Canvas/HelpPanel/TurkishView: inactive\nCanvas/HelpPanel/EnglishView: active", screen);
        Assert.Contains("Canvas/HelpPanel: inactive", screen);
    }

    [Fact]
    public void MoreOpensTheStoreAndExitQuits()
    {
        // Exit quits the game, so the Help click after it prints nothing and the output ends with
        // quit.
        var screen = Game.Play("click More\nclick Exit\nclick Help");
        Assert.Contains("open URL https://play.google.com/store/apps/developer?id=Sample+Studio", screen);
        Assert.EndsWith("quit\n", screen);
    }

    [Fact]
    public void TheOpeningInterstitialIsShownOnce()
    {
        // One second after start the opening interstitial has been shown exactly once.
        var screen = Game.Play("wait 1");
        Assert.Single(Regex.Matches(screen, "interstitial shown"));
    }

    [Fact]
    public void LevelMenuOpensTheUnlockedLevels()
    {
        var screen = Game.Play(Game.ToLevelMenu, ("lockCounter", 2));
        Assert.Contains("Canvas/Levels/18/Text: text 18", screen);
        // With lockCounter 2 only levels 1 to 3 become interactable, though all 18 buttons get
        // their number text.
        Assert.Equal(new[] { "1", "2", "3" }, Regex.Matches(screen, @"Levels/(\d+): interactable True").Select(m => m.Groups[1].Value));
        Assert.Contains("Canvas/Levels/3/Lock: inactive", screen);
        // Level 4 stays locked: its second child, the lock, is still active.
        Assert.True(GameObject.Find("4").transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void OnlyAnOpenLevelStartsTheGameAndBackReturns()
    {
        // lockCounter 1 opens levels 1 and 2 only, so clicking 3 loads no game.
        var screen = Game.Play(Game.ToLevelMenu + "click 3\nwait 2.1", ("lockCounter", 1));
        Assert.DoesNotContain("scene 2", screen);

        screen = Game.Then("click 2\nwait 2.1");
        // Level 2 is saved as levelCounter 1, zero-based.
        Assert.Equal(1, PlayerPrefs.GetInt("levelCounter"));
        Assert.Contains("scene 2 loaded", screen);

        // Back from the level menu returns to scene 0.
        Assert.Contains("scene 0 loaded", Game.Play(Game.ToLevelMenu + "click Back\nwait 2.1"));
    }
}
