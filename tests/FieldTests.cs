using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FieldTests
{
    private static string[] Texts(string name)
    {
        return Object.FindObjectsOfType<Text>().Where(item => item.name == name).Select(item => item.text).ToArray();
    }

    [Fact]
    public void DraggedBlockShowsItsTrailThenIsPlacedAndThePanelRefilled()
    {
        Game.Play();
        string[,] board = Game.Board(Game.Run("show"));
        string panel = Game.Last(Game.Run("show"), "panel:");
        GameFieldObjectsBlockBase block = Object.FindObjectsOfType<GameFieldObjectsBlockBase>().OrderBy(item => item.transform.position.x).First();
        int cell = Enumerable.Range(0, 64).First(index => board[index % 8, index / 8] == ".." && board[index % 8 + 1, index / 8] == ".." && board[index % 8, index / 8 + 1] == "..");
        int x = cell % 8;
        int y = cell / 8;

        Assert.True(Player.Hold(0, x, y));
        Assert.True(Game.Count(Game.Board(Player.Screen()), item => item == "~~") >= 2);
        string output = Game.Capture(Player.Release) + Game.Run("show");

        Assert.Contains("sound Sounds/InstalBlock", output);
        Assert.Equal(1, GameFieldManager.Instance.LevelStep);
        Assert.True(block == null);
        Assert.Equal(4, Game.Last(output, "panel:").Split('[').Length - 1);
        Assert.NotEqual(panel, Game.Last(output, "panel:"));
        Assert.Equal(0, Game.Count(Game.Board(output), item => item == "~~"));
    }

    [Fact]
    public void BlockReleasedOverATakenCellOrOffTheFieldGoesBack()
    {
        Game.Play();
        string before = Game.Run("show");
        string[,] board = Game.Board(before);
        int cell = Enumerable.Range(0, 72).First(index => board[index % 8, index / 8] != "..");

        string overTaken = Game.Run("drag 0 " + cell % 8 + " " + cell / 8);
        string offField = Game.Run("drag 0 4 12");

        Assert.Contains("sound Sounds/CanNotInstal", overTaken);
        Assert.DoesNotContain("sound Sounds/CanNotInstal", offField);
        Assert.Equal(Game.Last(before, "panel:"), Game.Last(offField, "panel:"));
        Assert.Equal(Game.Board(before), Game.Board(offField));
        Assert.Equal(0, GameFieldManager.Instance.LevelStep);
    }

    [Fact]
    public void ArrowsSlideUntilTheNextCellIsTakenOrTheEdgeThenPlayTheirCollision()
    {
        Game.Play();
        string[,] board = new string[9, 9];
        for (int x = 0; x < 9; x++)
        {
            for (int y = 0; y < 9; y++)
            {
                board[x, y] = "..";
            }
        }
        board[0, 4] = "1>";
        board[8, 4] = "2>";
        board[2, 8] = "3v";
        Game.Lay(board);

        string[,] after = Game.Board(Game.Run("show"));

        Assert.Equal("1>", after[7, 4]);
        Assert.Equal("2>", after[8, 4]);
        Assert.Equal("3v", after[2, 0]);
        Assert.Equal(3, Game.Count(after, item => item != ".."));
        string[] collisions = Object.FindObjectsOfType<Animation>().Select(item => item.playedClip).Where(item => item != null).OrderBy(item => item).ToArray();
        Assert.Equal(new[] { "ArrowCollisionDownAnimation", "ArrowCollisionRightAnimation" }, collisions);
    }

    [Fact]
    public void MatchesScoreFiveDoubledPerChipPastThreeTimesTheMatchesOfTheStep()
    {
        Game.DropIntoTwoMatches();
        Assert.True(Game.RunUntil(() => Texts("ScoreAccrualsText").Length == 2));
        Assert.Equal(new[] { "+5", "+10x2" }, Texts("ScoreAccrualsText"));
        string output = Game.Run("show");

        Assert.Equal("25", Game.Text(output, "CurrentScoreValueText"));
        Assert.Equal(25, PlayerPrefs.GetInt("Best_Player_Score"));
        Assert.Equal("..", Game.Board(output)[4, 4]);
        Assert.Equal("..", Game.Board(output)[5, 4]);
    }

    [Fact]
    public void ChameleonChipMatchesWhateverColourTouchesIt()
    {
        string[] chips = Game.FirstBlock(Game.Play(panel =>
        {
            string[] first = Game.FirstBlock(panel);
            return first.Length == 2 && first[0][0] == 'R' && char.IsDigit(first[1][0]);
        }));
        char b = chips[1][0];
        char c = "12345".First(colour => colour != b);
        string[,] board = Game.FullBoard(new string(new[] { b, c }), new[] { (4, 4), (5, 4) }, new[] { (3, 4), (3, 3) });
        board[3, 4] = c + board[3, 4].Substring(1);
        board[3, 3] = c + board[3, 3].Substring(1);
        Game.Lay(board);
        Game.Run("show");

        string output = Game.Run("drag 0 4 4");

        Assert.Contains("sound Sounds/Match", output);
        Assert.Equal("5", Game.Text(output, "CurrentScoreValueText"));
        Assert.Equal(b + chips[1].Substring(1), Game.Board(output)[5, 4]);
    }

    [Fact]
    public void BombAtRestBlowsUpTheArrowsAroundIt()
    {
        string[] chips = Game.FirstBlock(Game.Play(panel =>
        {
            string[] first = Game.FirstBlock(panel);
            return first.Length == 2 && first[0][0] == 'B' && char.IsDigit(first[1][0]);
        }));
        (int, int)[] around = Enumerable.Range(3, 3).SelectMany(x => Enumerable.Range(3, 3).Select(y => (x, y))).Where(cell => cell != (4, 4) && cell != (5, 4)).ToArray();
        Game.Lay(Game.FullBoard(chips[1].Substring(0, 1), new[] { (4, 4), (5, 4) }, around));
        Game.Run("show");

        Assert.True(Player.Hold(0, 4, 4));
        Player.Release();
        Assert.True(Game.RunUntil(() => Object.FindObjectsOfType<BoosterBombBlowUpAnimation>().Length == 9));
        string output = Game.Run("show");

        Assert.Equal("8", Game.Text(output, "CurrentScoreValueText"));
        Assert.Equal(81 - 2 - 9 + 2 + 3, Game.Count(Game.Board(output), item => item != ".."));
    }

    [Fact]
    public void ThreeArrowsSpawnAfterADropAndMakeNoThreeOfOneColour()
    {
        string[] chips = Game.FirstBlock(Game.Play(panel => Game.TwoArrows(Game.FirstBlock(panel))));
        (int, int)[] free = { (4, 4), (5, 4), (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (5, 0) };
        Game.Lay(Game.FullBoard(chips[0].Substring(0, 1) + chips[1].Substring(0, 1), free));
        Game.Run("show");

        string output = Game.Run("drag 0 4 4");

        string[,] board = Game.Board(output);
        Assert.Equal(3, output.Split("sound Sounds/SpawnTip").Length - 1);
        Assert.DoesNotContain("sound Sounds/Match", output);
        Assert.Equal(81 - 8 + 2 + 3, Game.Count(board, item => item != ".."));
        Assert.True(Game.NoThreeOfOneColour(board));
        Assert.Equal(GameFieldObjectManager.eGameFieldStatus.WaitingForPlayerAction, GameFieldObjectManager.Instance.gameFieldStatus);
    }

    [Fact]
    public void ReloadSwapsTheBlocksThreeTimesThenOnceMoreForARewardedAd()
    {
        Game.Play();
        string panel = Game.Last(Game.Run("show"), "panel:");
        Transform buttonReload = Object.FindObjectsOfType<GameFieldObjectPanelButtonReloadScript>()[0].transform;
        GameObject adsIcon = Enumerable.Range(0, buttonReload.childCount).Select(buttonReload.GetChild).First(item => item.name == "AdsIcon").gameObject;

        string output = Game.Run("click ButtonReload");
        Assert.NotEqual(panel, Game.Last(output, "panel:"));
        Assert.Equal("2", Game.Text(output, "NumberOfUsesText"));
        output = Game.Run("click ButtonReload", "click ButtonReload");
        Assert.Equal(string.Empty, Game.Text(output, "NumberOfUsesText"));
        Assert.True(adsIcon.activeSelf);

        output = Game.Run("click ButtonReload");
        Assert.Contains("rewarded ad watched to the end", output);
        Assert.Equal("1", Game.Text(output, "NumberOfUsesText"));
        Assert.False(adsIcon.activeSelf);

        output = Game.Run("click ButtonReload");
        panel = Game.Last(output, "panel:");
        Assert.Equal("0", Game.Text(output, "NumberOfUsesText"));
        output = Game.Run("click ButtonReload");
        Assert.DoesNotContain("sound", output);
        Assert.Equal(panel, Game.Last(output, "panel:"));
    }

    [Theory]
    [InlineData("ButtonHome", "MainMenu")]
    [InlineData("ButtonRetry", "GameField")]
    public void NoRoomForAnyBlockOpensTheDeathWindow(string button, string scene)
    {
        string[] chips = Game.FirstBlock(Game.Play(panel => Game.TwoArrows(Game.FirstBlock(panel))));
        Game.Lay(Game.FullBoard(chips[0].Substring(0, 1) + chips[1].Substring(0, 1), new[] { (4, 4), (5, 4) }));
        Game.Run("show");

        string output = Game.Run("drag 0 4 4");

        Assert.Contains("sound Sounds/LevelEnd", output);
        Assert.Equal("buttons: ButtonHome ButtonRetry", Game.Last(output, "buttons:"));
        Assert.Equal("Game over", Game.Text(output, "InfoDeathText"));
        output = Game.Run("click " + button);
        Assert.Contains("== " + scene + " ", output);
        Assert.Contains("FB event level_step steps=1", output);
    }

    [Fact]
    public void PauseWindowPlaysOnRetriesOrGoesHome()
    {
        Game.Play();

        string output = Game.Run("click ButtonPause");
        Assert.Equal("buttons: ButtonPlay ButtonHome ButtonRetry ButtonSkin", Game.Last(output, "buttons:"));
        Assert.Equal("Pause", Game.Text(output, "InfoPauseText"));
        output = Game.Run("click ButtonPlay");
        Assert.Equal("buttons: ButtonPause", Game.Last(output, "buttons:"));

        output = Game.Run("click ButtonPause", "click ButtonRetry");
        Assert.Contains("FB event level_step steps=0", output);
        Assert.Contains("FB event start_level", output);
        Assert.Equal("buttons: ButtonPause", Game.Last(output, "buttons:"));

        output = Game.Run("click ButtonPause", "click ButtonHome");
        Assert.Contains("== MainMenu BlackSkin ==", output);
    }
}
