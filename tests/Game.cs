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
        PlayerProfile.Init();
        if (tutorialShown)
        {
            GameFieldTutorialManager.SetTutorialShowed();
        }
        UnityEngine.Random.InitState(seed);
        Player.Boot();
    }

    // A fresh run on a normal field, one frame after Play, whose panel suits the test: the seeds are
    // tried in turn until the panel line does.
    public static string Play(Func<string, bool> panelSuits = null)
    {
        for (int seed = 1; ; seed++)
        {
            Boot(true, seed);
            Player.Click("ButtonPlay");
            Engine.Frame(1f / 60f);
            string screen = Player.Screen();
            if (panelSuits == null || panelSuits(Last(screen, "panel:")))
            {
                return screen;
            }
        }
    }

    // The chips of panel block 0, as the screen shows them, when it is a horizontal block.
    public static string[] FirstBlock(string screen)
    {
        string panel = Last(screen, "panel:");
        return panel.StartsWith("panel: [0 halfSquareBlockHorizontal] ") ? panel.Split(" | ")[0].Split(' ').Skip(3).ToArray() : new string[0];
    }

    public static bool TwoArrows(string[] chips)
    {
        return chips.Length == 2 && chips.All(chip => char.IsDigit(chip[0])) && chips[0][0] != chips[1][0];
    }

    // A normal field where panel block 0, dropped on (4, 4) and (5, 4), makes a match of four chips of
    // its left colour and one of three of its right colour; returns the console's output of the drop.
    public static string DropIntoTwoMatches()
    {
        string[] chips = FirstBlock(Play(panel => TwoArrows(FirstBlock(panel))));
        char a = chips[0][0];
        char b = chips[1][0];
        (int, int)[] freedLater = { (3, 4), (4, 5), (4, 3), (6, 4), (5, 5) };
        string[,] board = FullBoard(new string(new[] { a, b }), new[] { (4, 4), (5, 4) }, freedLater);
        foreach ((int x, int y) in freedLater)
        {
            board[x, y] = (x < 4 || (x == 4 && y != 4) ? a : b) + board[x, y].Substring(1);
        }
        Lay(board);
        Run("show");
        return Capture(() =>
        {
            Player.Hold(0, 4, 4);
            Player.Release();
        });
    }

    // A full board but for the free cells: colours other than the excluded ones, no two touching cells of
    // one colour, and no arrow pointing into a free cell or one to be freed, so that none can move.
    public static string[,] FullBoard(string excludedColours, (int x, int y)[] free, (int x, int y)[] freedLater = null)
    {
        string colours = new string("12345".Except(excludedColours).Take(3).ToArray());
        (int x, int y)[] open = free.Concat(freedLater ?? new (int, int)[0]).ToArray();
        string[,] board = new string[9, 9];
        for (int x = 0; x < 9; x++)
        {
            for (int y = 0; y < 9; y++)
            {
                int direction = Enumerable.Range(0, 4).FirstOrDefault(index =>
                {
                    (int x, int y) target = (x + new[] { 0, 1, 0, -1 }[index], y + new[] { 1, 0, -1, 0 }[index]);
                    return target.x < 0 || target.x > 8 || target.y < 0 || target.y > 8 || !open.Contains(target);
                });
                board[x, y] = free.Contains((x, y)) ? ".." : colours[(x + y) % 3].ToString() + "^>v<"[direction];
            }
        }
        return board;
    }

    // The size of the group of touching chips of one colour that holds cell (x, y).
    public static int Group(string[,] board, int x, int y, bool[,] seen = null)
    {
        seen = seen ?? new bool[9, 9];
        seen[x, y] = true;
        int size = 1;
        foreach ((int dx, int dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
        {
            int nx = x + dx;
            int ny = y + dy;
            if (nx >= 0 && nx < 9 && ny >= 0 && ny < 9 && !seen[nx, ny] && board[nx, ny] != ".." && board[nx, ny][0] == board[x, y][0])
            {
                size += Group(board, nx, ny, seen);
            }
        }
        return size;
    }

    public static bool NoThreeOfOneColour(string[,] board)
    {
        for (int x = 0; x < 9; x++)
        {
            for (int y = 0; y < 9; y++)
            {
                if (board[x, y] != ".." && Group(board, x, y) >= 3)
                {
                    return false;
                }
            }
        }
        return true;
    }

    // Lays the board out anew through the game's own calls, each arrow placed as a drop places it.
    public static void Lay(string[,] board)
    {
        Transform container = GameFieldGrid.Instance.gameFieldGridObjectsContainer;
        foreach (GameFieldObjectMovingInDirectionBase item in UnityEngine.Object.FindObjectsOfType<GameFieldObjectMovingInDirectionBase>())
        {
            if (item.transform.parent == container)
            {
                GameFieldObjectManager.Instance.EndingActivityOfGameFieldObject(item, true);
                GameFieldObjectManager.Instance.UnsubscribeForUpdateCalls(item);
                UnityEngine.Object.Destroy(item.gameObject);
            }
        }
        GameFieldGrid.Instance.ClearGameFieldGrid();
        for (int x = 0; x < 9; x++)
        {
            for (int y = 0; y < 9; y++)
            {
                string code = board[x, y];
                if (code != "..")
                {
                    ArrowColor colour = char.IsDigit(code[0]) ? (ArrowColor)(code[0] - '0') : ArrowColor.Rainbow;
                    GameFieldObjectDirectionOfMoving direction = (GameFieldObjectDirectionOfMoving)("^>v<".IndexOf(code[1]) + 1);
                    GameFieldObjectData data = new GameFieldObjectData(new Point(x, y), direction, colour, code[0] == 'B');
                    GameFieldObjectManager.Instance.CreateGameFieldObject(data).InitData(data.position);
                }
            }
        }
    }

    // Runs frames until the condition holds, 10 s of game time at most.
    public static bool RunUntil(Func<bool> condition)
    {
        for (int frame = 0; frame < 600 && !condition(); frame++)
        {
            Engine.Frame(1f / 60f);
        }
        return condition();
    }

    // Runs the commands and returns what the console shows, logs included.
    public static string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
            {
                Console.Write(Player.Command(command));
            }
        });
    }

    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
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
