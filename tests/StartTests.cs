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
        Assert.Equal(30, Game.Count(board, cell => cell != ".."));
        Assert.Equal(4, Game.Last(output, "panel:").Split('[').Length - 1);
        Assert.Equal("buttons: ButtonPause", Game.Last(output, "buttons:"));
        for (int x = 0; x < 9; x++)
        {
            for (int y = 0; y < 9; y++)
            {
                if (board[x, y] != "..")
                {
                    Assert.True(SameColourGroup(board, x, y, new bool[9, 9]) < 3, "three touching chips of one colour at " + x + "," + y);
                }
            }
        }
    }

    private static int SameColourGroup(string[,] board, int x, int y, bool[,] seen)
    {
        seen[x, y] = true;
        int size = 1;
        foreach ((int dx, int dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
        {
            int nx = x + dx;
            int ny = y + dy;
            if (nx >= 0 && nx < 9 && ny >= 0 && ny < 9 && !seen[nx, ny] && board[nx, ny][0] == board[x, y][0])
            {
                size += SameColourGroup(board, nx, ny, seen);
            }
        }
        return size;
    }
}
