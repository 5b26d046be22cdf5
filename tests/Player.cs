using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game from a save that the test sets, and plays typed commands as a player would
/// </summary>
public static class Player
{
    /// <summary>
    /// Starts with "stickman" and the named levels and cutscenes, "ninja" and features unlocked
    /// </summary>
    public static string Start(params string[] unlocked)
    {
        // Tests share the static Game, Progression and Options, so the assembly runs them one at a
        // time.
        Game.Start();
        var progression = new ProgressionData();
        progression.UnlockedCharacters.Add("stickman");
        foreach (var name in unlocked)
        {
            // Names ending in a digit, such as "1-1" or "Cine1-1", and "End" are levels or
            // cutscenes; other names, such as "Theater", are features.
            if (name == "ninja")
            {
                progression.UnlockedCharacters.Add(name);
            }
            else if (char.IsDigit(name.Last()) || name == "End")
            {
                progression.Levels[name] = new LevelProgressionState { State = LevelState.Unlocked };
            }
            else
            {
                progression.UnlockedFeatures.Add(name);
            }
        }

        Progression.Data = progression;
        // Green holds yellow, so picking RGB in the options visibly changes it to green.
        Options.Data = new OptionsData { Red = Color.red, Green = Color.yellow, Blue = Color.blue, All = Color.black, CurrentCharacter = "stickman" };
        return Game.Play("wait 1");
    }

    /// <summary>
    /// Starts, and enters the level from the level selection
    /// </summary>
    public static string Level(string level, params string[] unlocked)
    {
        Start(unlocked.Append(level).ToArray());
        Game.Play("click Level Selection");
        return Game.Play("click " + level);
    }

    public static string Play(params string[] commands)
    {
        // ToList runs every command, since Last alone might run only the final one; an empty
        // command list throws.
        return commands.Select(Game.Play).ToList().Last();
    }

    /// <summary>
    /// The player's body (the first when it is split)
    /// </summary>
    public static CollisionComponent Body()
    {
        return GameObject.Find("Game").GetComponentInChildren<CollisionComponent>();
    }

    public static CollisionComponent Body(string name)
    {
        return GameObject.Find(name).GetComponent<CollisionComponent>();
    }
}
