/*
 * Runs console commands until quit or end of input, then saves PlayerPrefs.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Player.Boot();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Player.Command(line));
        }
        PlayerPrefs.Save();
    }
}
