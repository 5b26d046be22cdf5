/*
 * Checks menus, options, character choice, cutscenes, the end screen and saved progress by driving
 * the game with text commands and searching the returned screen text, where each element is one
 * "\n"-separated line such as "button: X" or "label: ???". Most tests share the game's static
 * state in this process, so each one begins with Player.Start, which rebuilds progression and
 * options from its arguments. The last test instead launches the game twice as separate processes
 * over one data folder, so saved state must carry from the first run to the second.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 8: menus, options, characters, cutscenes, end screen and progression
/// </summary>
public class MenuTests
{
    [Fact]
    public void MainMenu_StartPlaysTheOpeningCutsceneAndExitEndsTheGame()
    {
        var screen = Player.Start();
        Assert.Contains("label: title\nbutton: Start\nbutton: Level Selection\nlabel: ???\nbutton: Options\nbutton: Character Selection\nbutton: Exit game\nbox: help", screen);
        Assert.Contains("== Cine1-1 (scene 1)", Player.Play("click Start"));

        // Restarting resets state, since the previous click left the game in the cutscene.
        Player.Start();
        Player.Play("click Exit game");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void LevelSelection_ShowsUnlockedAndCompletedLevelsAndLoadsTheClickedOne()
    {
        // Both names end in a digit, so Player.Start unlocks them as levels rather than as
        // features.
        Player.Start("1-1", "1-2");
        Progression.CompleteLevel("1-2");
        var screen = Player.Play("click Level Selection");
        // The completed level gets "(green)", and each level that is not unlocked shows as a "???"
        // label.
        Assert.Contains("label: World 1\nbutton: 1-1\nbutton: 1-2 (green)\nlabel: ???\nlabel: ???\nlabel: World 2\nlabel: ???", screen);
        Assert.Contains("button: Start", Player.Play("click Back"));
        Assert.Contains("== 1-1 (scene 2)", Player.Play("click Level Selection", "click 1-1"));
    }

    [Fact]
    public void Theater_PlaysAWatchedCutsceneThenGoesBackToTheMainMenu()
    {
        // "Theater" has no final digit and becomes a feature, while "Cine1-1" becomes an unlocked
        // level that the theater lists as Chapter 1.
        Player.Start("Theater", "Cine1-1");
        Assert.Contains("button: Chapter 1\nlabel: ???\nlabel: ???\nbutton: Back", Player.Play("click Theater"));
        Assert.Contains("== Cine1-1 (scene 1)", Player.Play("click Chapter 1"));
        Assert.Contains("== Menu (scene 0)", Player.Play("press Jump"));
    }

    [Fact]
    public void Options_OkSavesAndAppliesTheChoices()
    {
        Player.Start("Sound", "Speedrun");
        var screen = Player.Play("click Options");
        Assert.Contains("toggle: [ ] Sound\nlabel: ???\ntoggle: [ ] Speedrun\nlabel: ???", screen);
        // Player.Start set Green to yellow and left both toggles off, so after Ok the asserts
        // expect green, full volume and a time scale of 5.
        Player.Play("click RGB", "click Sound", "click Speedrun", "click Ok");

        // RGB is second in the grid "RYB RGB CMY Custom", matching the saved index 1.
        Assert.Contains("\"ColorScheme\":1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "options.save")));
        Assert.Equal(Color.green, Options.Data.Green);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(5, Time.timeScale);
    }

    [Fact]
    public void Options_CustomEntryThatIsNotANumberKeepsTheOldValue()
    {
        Player.Start();
        Player.Play("click Options", "click Custom");
        // "abc" does not parse, so field 1 keeps 255.
        Assert.Contains("field 1: 255\n", Player.Play("type 1 abc"));
        Assert.Contains("field 1: 100\n", Player.Play("type 1 100"));
        // An out-of-range field number gets the command list back instead of a screen.
        Assert.StartsWith("Commands:", Player.Play("type 99999999999 100"));
    }

    [Fact]
    public void Options_CancelLeavesTheSavedOptions()
    {
        Player.Start();
        // The file as written after Start is the reference that Cancel must leave unchanged.
        var saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "options.save"));
        Player.Play("click Options", "click CMY", "click Cancel");
        Assert.Equal(saved, File.ReadAllText(Path.Combine(Application.persistentDataPath, "options.save")));
        Assert.Contains("grid: [RYB] RGB CMY Custom", Player.Play("click Options"));
    }

    [Fact]
    public void CharacterSelection_ChoosesAnUnlockedCharacterThatTheNextLevelSpawns()
    {
        Player.Start();
        // Only "stickman" is unlocked by default, so ninja shows as locked.
        Assert.Contains("button: Stickman (green)\nlabel: ???\nlabel: locked\nlabel: ???\nlabel: ???", Player.Play("click Character Selection"));

        // "Biography" becomes a feature, which adds the character's description line.
        Player.Start("ninja", "Biography", "1-1");
        var screen = Player.Play("click Character Selection", "click Ninja");
        Assert.Contains("button: Ninja (green)\nlabel: Faster, and jumps higher.", screen);
        Assert.Equal("ninja", Options.Data.CurrentCharacter);
        // The level spawns a copy of the chosen character's object, named with Unity's "(Clone)"
        // suffix.
        Assert.Contains("ninja(Clone)", Player.Play("click Back", "click Level Selection", "click 1-1"));
    }

    [Fact]
    public void Cutscene_IsUnlockedOnEntryAndAnyKeyGoesOn()
    {
        Player.Start();
        Player.Play("click Start");
        Assert.True(Progression.IsLevelUnlocked("Cine1-1"));
        Assert.Contains("== 1-1 (scene 2)", Player.Play("press Red"));
    }

    [Fact]
    public void EndScreen_CoolGoesBackToTheMainMenuAndANewGamePlaysOn()
    {
        // Player.Start treats "End" like a level name, so the end screen is unlocked.
        Player.Start("Theater", "End");
        Assert.Contains("button: Cool.", Player.Play("click Theater", "click The End"));
        Assert.Contains("== Menu (scene 0)", Player.Play("click Cool."));
        Assert.Contains("== 1-1 (scene 2)", Player.Play("click Start", "press Jump"));
    }

    [Fact]
    public void Progression_ACompletedLevelStaysCompletedWhenEnteredAgain()
    {
        Player.Start("1-1");
        Progression.CompleteLevel("1-1");
        // Re-entering must not put the level back to merely unlocked.
        Player.Play("click Level Selection", "click 1-1");
        Assert.True(Progression.IsLevelCompleted("1-1"));
    }

    [Fact]
    public void Progression_AndOptionsComeBackOnTheNextStart()
    {
        // A fresh folder keeps both runs away from other saves and lets the second run read what
        // the first one saved.
        var folder = Directory.CreateTempSubdirectory().FullName;
        // The moves and waits are expected to finish 1-1, as the second run's screen shows.
        Run(folder, "click Options", "click RGB", "click Ok", "click Start", "press Jump", "axis Horizontal 1", "wait 30", "press Jump", "wait 400");

        var screen = Run(folder, "click Level Selection", "click Back", "click Options");
        Assert.Contains("button: Level Selection\nbutton: Theater\n", screen);
        Assert.Contains("button: 1-1 (green)\nbutton: 1-2\nlabel: ???", screen);
        Assert.Contains("grid: RYB [RGB] CMY Custom", screen);
    }

    /// <summary>
    /// Starts the game as its own program, with its saves in the given folder
    /// </summary>
    private static string Run(string dataFolder, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", typeof(Game).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        // The game's data location is set through XDG_DATA_HOME so that its saves go into the
        // given folder.
        start.Environment["XDG_DATA_HOME"] = dataFolder;
        using var game = Process.Start(start);
        game.StandardInput.Write(string.Join("\n", commands) + "\n");
        // Closing input ends the command stream after the last command.
        game.StandardInput.Close();
        // Collects every screen the run printed, which is why the test checks for substrings.
        var screen = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        return screen;
    }
}
