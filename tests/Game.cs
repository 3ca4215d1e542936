using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through src/Start/ as the console does, and reads its screen.
public static class Game
{
    // A fresh run with empty PlayerPrefs; the tutorial is marked shown unless a first run is wanted.
    public static void Boot(bool tutorialShown = true, int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        if (tutorialShown)
        {
            GameFieldTutorialManager.SetTutorialShowed();
        }
        UnityEngine.Random.InitState(seed);
        Player.Boot();
    }

    // Runs the commands and returns what the console shows, logs included.
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                output.Write(Player.Command(command));
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // The board of the last screen in the output: cells[x, y].
    public static string[,] Board(string output)
    {
        string[] lines = output.Split('\n');
        int top = Array.FindLastIndex(lines, line => line.StartsWith("8 "));
        string[,] cells = new string[9, 9];
        for (int y = 0; y < 9; y++)
        {
            string[] row = lines[top + 8 - y].Split(' ');
            for (int x = 0; x < 9; x++)
            {
                cells[x, y] = row[x + 1];
            }
        }
        return cells;
    }

    public static int Count(string[,] board, Func<string, bool> predicate)
    {
        return board.Cast<string>().Count(predicate);
    }

    // The value of a text on the last screen in the output.
    public static string Text(string output, string name)
    {
        string texts = output.Split('\n').Last(line => line.StartsWith("texts:"));
        string item = texts.Substring(7).Split(" | ").FirstOrDefault(text => text.StartsWith(name + "="));
        return item?.Substring(name.Length + 1);
    }

    public static string Last(string output, string prefix)
    {
        return output.Split('\n').Last(line => line.StartsWith(prefix));
    }
}
