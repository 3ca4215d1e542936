/*
 * Boot clears the engine, registers the builders, makes GameManager and loads the menu. Each
 * Command then acts through Click, Hold and Release or RunFrames, calls Settle and renders Screen.
 * Game time moves only through Engine.Frame, in fixed frameTime steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the part of Unity's player for a console: boots the game, runs its frames, takes the typed
// commands and prints the screen.
public static class Player
{
    private const float frameTime = 1f / 60f;

    /// <summary>
    /// Set by a successful Hold, and Release lifts the touch here, so Release means nothing before
    /// Hold.
    /// </summary>
    private static Vector3 heldPoint;

    public static void Boot()
    {
        // Reset comes first. Prefabs and scenes are registered before LoadScene or any Resources
        // load looks them up.
        Engine.Reset();
        Prefabs.Register();
        Scenes.Register();

        GameObject gameManager = new GameObject("GameManager");
        gameManager.AddComponent<GameManager>();
        gameManager.AddComponent<FacebookController>();

        SceneManager.LoadScene(eSceneName.MainMenu.ToString());
        Settle();
    }

    // Runs one command, lets the game settle and returns the screen.
    public static string Command(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm. A blank line gives no words, so
        // FirstOrDefault is null and the help text comes back.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string note = string.Empty;
        switch (words.FirstOrDefault())
        {
            case "show":
                break;
            // Click is false only when nothing of that name is found. A found button that is not
            // interactable still counts, so no note is printed.
            case "click" when words.Length == 2:
                if (!Click(words[1]))
                {
                    note = "nothing active is named " + words[1] + "\n";
                }
                break;
            // Malformed input falls to the help text; for example, drag 0 3 x fails TryParse.
            // Release runs only after a successful Hold, because a failed Hold has either not
            // pressed or already released.
            case "drag" when words.Length == 4 && words.Skip(1).All(word => int.TryParse(word, out int number)):
                if (Hold(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3])))
                {
                    Release();
                }
                else
                {
                    note = "block " + words[1] + " cannot be taken\n";
                }
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                RunFrames(seconds);
                break;
            default:
                return "commands: show | click <name> | drag <block> <x> <y> | wait <seconds> | quit\n";
        }
        // Every accepted command settles, show included, so each one moves game time on by at
        // least 5 s.
        Settle();
        return note + Screen();
    }

    public static void RunFrames(float seconds)
    {
        // Frames are counted by summing frameTime. Zero or negative seconds run no frame, and any
        // started step is a whole frame, so 0.02 s runs two.
        for (float time = 0f; time < seconds; time += frameTime)
        {
            Engine.Frame(frameTime);
        }
    }

    // 5 s of game time, and on while the field is not waiting for the player (60 s at most).
    public static void Settle()
    {
        RunFrames(5f);
        // The null check lets Settle run outside the game field. The 60 s cap ends the loop if
        // WaitingForPlayerAction is never reached.
        for (float time = 0f; time < 60f && GameFieldObjectManager.Instance != null
            && GameFieldObjectManager.Instance.gameFieldStatus != GameFieldObjectManager.eGameFieldStatus.WaitingForPlayerAction; time += frameTime)
        {
            Engine.Frame(frameTime);
        }
    }

    // Invokes an active button by its object's name, or taps any other active object by that name.
    public static bool Click(string name)
    {
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(item => item.name == name);
        if (button != null)
        {
            if (button.interactable)
            {
                button.onClick.Invoke();
            }
            return true;
        }

        Transform target = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(item => item.name == name);
        if (target == null)
        {
            return false;
        }
        // An object that is not a button gets a tap: a press and a release at its world position,
        // seen through the first camera.
        Vector3 point = Camera().WorldToScreenPoint(target.position);
        TouchScreen.Press(point);
        TouchScreen.Release(point);
        return true;
    }

    // Presses on panel block <index> and drags it so that its lowest-left chip is over cell (x, y).
    public static bool Hold(int index, int x, int y)
    {
        // Indices follow PanelBlocks from left to right. Past the end, ElementAtOrDefault gives
        // null, so Hold returns false before any press.
        GameFieldObjectsBlockBase block = PanelBlocks().ElementAtOrDefault(index);
        if (block == null || Chips(block).Count == 0)
        {
            return false;
        }
        Camera camera = Camera();
        Vector3 pressPoint = camera.WorldToScreenPoint(block.transform.position);
        // The press must hit the block itself. If it hits something else, the touch is lifted
        // where it began and nothing moves.
        if (TouchScreen.Press(pressPoint) != block.gameObject)
        {
            TouchScreen.Release(pressPoint);
            return false;
        }
        // Converts back to world space at the camera's distance from z = 0 (10 for a camera at z
        // -10), which gives the press point on the game plane.
        Vector3 pointer = camera.ScreenToWorldPoint(new Vector3(pressPoint.x, pressPoint.y, -camera.transform.position.z));
        Vector3 chipOffset = Chips(block)[0].transform.position - pointer;
        // The pointer aims at the cell minus the chip's offset, so the chip lands on the cell
        // rather than the grab point. For example, a chip 0.5 left of the pointer sends the
        // pointer to the cell's x + 0.5.
        heldPoint = camera.WorldToScreenPoint(GameFieldGrid.Instance.CellPositionToWorldPosition(new Point(x, y)) - chipOffset);
        TouchScreen.Move(heldPoint);
        return true;
    }

    public static void Release()
    {
        TouchScreen.Release(heldPoint);
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.Append("== " + SceneManager.GetActiveScene().name + " " + PlayerProfile.GameSkinType + " ==\n");
        if (SceneManager.GetActiveScene().name == eSceneName.GameField.ToString())
        {
            // Rows print from height - 1 down to 0, so the bottom line is row 0. Each cell is a
            // space followed by a two-character code.
            for (int y = GameFieldGrid.Instance.CellsInGameField.y - 1; y >= 0; y--)
            {
                screen.Append(y);
                for (int x = 0; x < GameFieldGrid.Instance.CellsInGameField.x; x++)
                {
                    screen.Append(" " + Cell(GameFieldGrid.Instance.GetGameFieldGridCell(new Point(x, y))));
                }
                screen.Append("\n");
            }
            screen.Append(" " + string.Concat(Enumerable.Range(0, GameFieldGrid.Instance.CellsInGameField.x).Select(x => "  " + x)) + "\n");
            screen.Append("panel: " + string.Join(" | ", PanelBlocks().Select((block, index) =>
                "[" + index + " " + block.GameFieldObjectsBlockType + "] " + string.Join(" ", Chips(block).Select(Chip))).ToArray()) + "\n");
        }
        screen.Append("buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Select(item => item.name)) + "\n");
        screen.Append("texts: " + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Select(item => item.name + "=" + item.text)) + "\n");
        return screen.ToString();
    }

    private static Camera Camera()
    {
        return UnityEngine.Object.FindObjectsOfType<Camera>().First();
    }

    private static List<GameFieldObjectsBlockBase> PanelBlocks()
    {
        return UnityEngine.Object.FindObjectsOfType<GameFieldObjectsBlockBase>().OrderBy(item => item.transform.position.x).ToList();
    }

    // A block's chips, the lowest-left first.
    private static List<GameFieldObjectMovingInDirectionBase> Chips(GameFieldObjectsBlockBase block)
    {
        return Enumerable.Range(0, block.transform.childCount)
            .Select(index => block.transform.GetChild(index).GetComponent<GameFieldObjectMovingInDirectionBase>())
            .Where(item => item != null)
            .OrderBy(item => item.transform.position.x).ThenBy(item => item.transform.position.y).ToList();
    }

    private static string Cell(GameFieldGridCell cell)
    {
        GameFieldObjectBase gameFieldObject = cell.GameFieldObjectsOnCell.FirstOrDefault();
        if (gameFieldObject != null)
        {
            return Chip((GameFieldObjectMovingInDirectionBase)gameFieldObject);
        }
        string sprite = cell.GetComponent<SpriteRenderer>().sprite.name;
        // An empty cell shows its sprite: a name ending in _Tutorial prints **, one ending in
        // _Trail prints ~~, and anything else prints ..
        return sprite.EndsWith("_Tutorial") ? "**" : sprite.EndsWith("_Trail") ? "~~" : "..";
    }

    private static string Chip(GameFieldObjectMovingInDirectionBase chip)
    {
        GameFieldArrow arrow = chip as GameFieldArrow;
        string kind = arrow == null ? "B" : arrow.arrowColor == ArrowColor.Rainbow ? "R" : ((int)arrow.arrowColor).ToString();
        // Up to Left are 1 to 4, so the value minus one picks a character from ^>v<, and None
        // prints a dot. For example, Color3 moving Left prints 3<.
        return kind + (chip.directionOfTravel == GameFieldObjectDirectionOfMoving.None ? "." : "^>v<"[(int)chip.directionOfTravel - 1].ToString());
    }
}
