using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void FirstRunPlaysTheTutorialThroughToAClearFieldThenANormalOne()
    {
        // Booting with false gives a first run, so Play opens the tutorial instead of a normal
        // level.
        Game.Boot(false);

        string output = Game.Run("click ButtonPlay");
        // "**" marks a cell the tutorial points to, so it is excluded from the occupied count.
        Assert.Equal(20, Game.Count(Game.Board(output), cell => cell != ".." && cell != "**"));
        Assert.Equal("**", Game.Board(output)[4, 5]);
        Assert.Equal("panel: [0 halfSquareBlockHorizontal] 3< 2>", Game.Last(output, "panel:"));
        Assert.Equal("buttons: ", Game.Last(output, "buttons:"));
        Assert.Equal("texts: InfoText=Drag the block to the field.", Game.Last(output, "texts:"));

        output = Game.Run("drag 0 4 5");
        Assert.Equal("Match the same color blocks to get points.", Game.Text(output, "InfoText"));
        output = Game.Run("drag 0 3 5", "drag 0 4 2", "drag 0 4 7");

        Assert.Contains("FB event tutorial_done", output);
        // Finishing the tutorial does not report a level start; only the next normal Play does.
        Assert.DoesNotContain("start_level", output);
        Assert.Equal(81, Game.Count(Game.Board(output), cell => cell == ".."));
        Assert.Equal("buttons: ButtonPlay", Game.Last(output, "buttons:"));
        Assert.True(GameFieldTutorialManager.IsTutorialShowed());
        // Points scored during the tutorial never reach the best score.
        Assert.Equal(0, PlayerPrefs.GetInt("Best_Player_Score"));

        output = Game.Run("click ButtonPlay");
        Assert.Contains("FB event start_level", output);
        Assert.Equal(30, Game.Count(Game.Board(output), cell => cell != ".."));
        Assert.Equal(4, Game.Last(output, "panel:").Split('[').Length - 1);
    }

    [Fact]
    public void TutorialRefusesADropOffTheCellsItPointsTo()
    {
        Game.Boot(false);
        string before = Game.Run("click ButtonPlay");

        string output = Game.Run("drag 0 6 6");

        Assert.Contains("sound Sounds/CanNotInstal", output);
        Assert.Equal(Game.Board(before), Game.Board(output));
        Assert.Equal(Game.Last(before, "panel:"), Game.Last(output, "panel:"));
        Assert.Equal("Drag the block to the field.", Game.Text(output, "InfoText"));
        // A refused drop leaves the tutorial on its first step.
        Assert.Equal(0, GameFieldManager.Instance.LevelStep);
    }
}
