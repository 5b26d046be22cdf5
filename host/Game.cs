using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does Unity's part for the game's scripts, and plays typed commands as the player's input
/// </summary>
public static class Game
{
    public static void Main()
    {
        Console.Write(Start());
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            Console.Write(Play(line));
        }
    }

    /// <summary>
    /// Makes the assets, registers the scenes in build order and shows the first
    /// </summary>
    public static string Start()
    {
        Engine.Reset();
        Assets.Make();
        Scenes.Register();
        SceneManager.LoadScene(0);
        return Run(1);
    }

    /// <summary>
    /// Plays one command and returns the screen once it has taken effect
    /// </summary>
    public static string Play(string command)
    {
        var words = command.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : string.Empty;
        try
        {
            switch (words[0])
            {
                case "click":
                    Engine.Click(argument);
                    return Run(2);
                case "type":
                    var entry = argument.Split(' ', 2);
                    Engine.Type(int.Parse(entry[0]), entry.Length > 1 ? entry[1] : string.Empty);
                    return Run(2);
                case "press":
                    Engine.Press(argument);
                    return Run(2);
                case "axis":
                    var axis = argument.Split(' ');
                    Engine.Hold(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
                    return Run(1);
                case "wait":
                    return Run(int.Parse(argument));
            }
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException)
        {
        }

        return "Commands: click TEXT, type N TEXT, press BUTTON, axis NAME VALUE, wait N" + Environment.NewLine;
    }

    private static string Run(int frames)
    {
        for (var i = 0; i < frames && !Engine.Quitting; i++)
        {
            Engine.Frame();
        }

        return Engine.Screen();
    }
}
