// The start: plays the host's part that Unity plays for the game. It builds each scene's objects in
// code (Scenes.cs), feeds the keys typed on standard input frame by frame, 60 frames a second, and
// prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Begin();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Play(line));
        }
    }

    /// <summary>Registers the scenes and loads the menu, the generator seeded so that runs repeat.</summary>
    public static void Begin()
    {
        UnityEngine.Random.InitState(1);
        Host.quit = false;
        Scenes.Register();
        Host.Load("Menu");
    }

    /// <summary>
    /// Runs one line of input: an optional number of seconds, then the names of the keys held for
    /// that time and pressed at its start; no number is one frame. Returns the scene's status line.
    /// </summary>
    public static string Play(string line)
    {
        var words = new List<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        var frames = 1;
        if (words.Count > 0 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            frames = (int)Math.Round(seconds * 60);
            words.RemoveAt(0);
        }
        var keys = new List<KeyCode>();
        foreach (var word in words)
        {
            if (Array.IndexOf(Enum.GetNames<KeyCode>(), word) < 0)
            {
                return "unknown key " + word;
            }
            keys.Add(Enum.Parse<KeyCode>(word));
        }
        for (int i = 0; i < frames && !Host.quit; i++)
        {
            Host.Frame(keys, i == 0);
        }
        return Scenes.Status();
    }
}
