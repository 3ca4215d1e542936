using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests
{
    private static Color Colour(string html)
    {
        ColorUtility.TryParseHtmlString(html, out Color colour);
        return colour;
    }

    [Fact]
    public void SkinToggleSwitchesTheSkinInTheMenuAndOnTheField()
    {
        Game.Boot();

        Player.Click("ButtonSkin");
        Button toggle = UnityEngine.Object.FindObjectsOfType<Button>().First(item => item.name == "ButtonSkin");
        Assert.False(toggle.interactable);
        Assert.Equal(1f, toggle.GetComponent<Slider>().value);
        string output = Game.Run("show");
        Assert.True(toggle.interactable);
        Assert.Contains("== MainMenu WhiteSkin ==", output);
        Assert.Equal((int)eGameSkinType.WhiteSkin, PlayerPrefs.GetInt("Game_Skin_Type"));
        Assert.Equal("Textures/MainMenuBackground_WhiteSkin", UnityEngine.Object.FindObjectsOfType<Image>()[0].sprite.name);

        output = Game.Run("click ButtonPlay", "click ButtonPause", "click ButtonSkin");

        Assert.Contains("== GameField BlackSkin ==", output);
        Assert.All(UnityEngine.Object.FindObjectsOfType<GameFieldGridCell>(), cell => Assert.Contains("_BlackSkin_", cell.GetComponent<SpriteRenderer>().sprite.name));
        Assert.All(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(item => item.name == "ChipSprite"), chip => Assert.Contains("_BlackSkin_", chip.sprite.name));
        Text currentScore = UnityEngine.Object.FindObjectsOfType<Text>().First(item => item.name == "CurrentScoreText");
        Assert.Equal(Colour("#DBDFDFFF"), currentScore.color);
        Assert.Equal("Textures/GameFieldBackground_BlackSkin", UnityEngine.Object.FindObjectsOfType<SkinImageController>()[0].GetComponent<SpriteRenderer>().sprite.name);
        RawImage screenshot = UnityEngine.Object.FindObjectsOfType<RawImage>()[0];
        Assert.NotNull(screenshot.texture);
        Assert.Equal(0f, screenshot.color.a);
        Assert.True(UnityEngine.Object.FindObjectsOfType<Button>().First(item => item.name == "ButtonSkin").interactable);

        Texture firstScreenshot = screenshot.texture;
        Game.Run("click ButtonSkin");
        Assert.True(firstScreenshot == null);
        Assert.NotNull(screenshot.texture);
    }

    [Fact]
    public void EventsReachFacebookThroughTheStatisticsController()
    {
        string output = Game.DropIntoTwoMatches() + Game.Run("click ButtonPause", "click ButtonHome");

        Assert.Equal(1, output.Split("FB event player_improved_highest_score score=5\n").Length - 1);
        Assert.Contains("FB event level_step steps=1", output);
        Assert.Contains("FB event player_improved_highest_score score=25", output);

        output = Game.Capture(() =>
        {
            PlayerProfile.VisitDayByDayThreeDays = true;
            PlayerProfile.VisitDayByDayFiveDays = true;
            PlayerProfile.VisitDayByDayFiveDays = true;
        });
        Assert.Equal("FB event visit_day_by_day days=3\nFB event visit_day_by_day days=5\n", output.Replace("\r", string.Empty));
    }

    [Fact]
    public void ProfileIsKeptInPlayerPrefsAndReadBackByANewRun()
    {
        Game.DropIntoTwoMatches();
        Game.Run("click ButtonPause", "click ButtonSkin", "click ButtonHome");
        int shown = 0;
        PlayerProfile.OnShownAgreementChange = () => shown++;
        PlayerProfile.ShownAgreement = true;
        PlayerProfile.ShownAgreement = true;
        PlayerProfile.ApplyAgreement = true;
        DateTime played = new DateTime(2026, 12, 1, 8, 30, 0, DateTimeKind.Utc);
        PlayerProfile.SaveLastTimePlayed(played);
        PlayerProfile.Init();
        Assert.Equal(1, shown);
        Assert.Equal(played, PlayerProfile.LastTimePlayed);

        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Player).Assembly.Location + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process program = Process.Start(start))
        {
            program.StandardInput.Write("show\nclick ButtonPlay\nquit\n");
            program.StandardInput.Close();
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();

            Assert.Contains("== MainMenu WhiteSkin ==", output);
            Assert.Equal("25", Game.Text(output, "BestScoreValueText"));
            Assert.Contains("FB event start_level", output);
        }
    }
}
