using Xunit;

public class StartTests
{
    [Fact]
    public void BootShowsTheMenuAndPlayOpensAFieldOfThirtyArrowsAndFourBlocks()
    {
        Game.Boot();

        string output = Game.Run("show", "click ButtonPlay");

        Assert.Contains("== MainMenu BlackSkin ==\nbuttons: ButtonPlay ButtonSkin", output);
        Assert.Contains("== GameField BlackSkin ==", output);
        Assert.Contains("FB event start_level", output);
        string[,] board = Game.Board(output);
        // Any cell other than ".." is occupied, so this counts the thirty arrows.
        Assert.Equal(30, Game.Count(board, cell => cell != ".."));
        // Each panel block is written as one bracketed entry, so counting '[' gives the block
        // count.
        Assert.Equal(4, Game.Last(output, "panel:").Split('[').Length - 1);
        Assert.Equal("buttons: ButtonPause", Game.Last(output, "buttons:"));
        Assert.True(Game.NoThreeOfOneColour(board));
    }
}
