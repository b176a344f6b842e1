using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MatchTests
{
    // From the first launch's tutorial panel to the match.
    static readonly string[] Start = { "wait 5", "tap Canvas/NewNoviceUICtrl/closeBtn", "wait 1", "tap Canvas/MainMenuUICtrl/endlessBtn" };

    // Out of the home land upwards and back into it from the left, then out downwards and back
    // from the right: two closed loops; steer is "joy", "swipe" or "touch".
    static string[] Loops(string steer, int count, bool showOften)
    {
        List<string> lines = new List<string>();
        for (int i = 0; i < count; i++)
        {
            lines.AddRange(new[] { steer + " 90", "wait 0.5", steer + " 180", "wait 0.3", steer + " 270", "wait 0.45", "wait 0.45" });
            lines.AddRange(new[] { steer + " 270", "wait 0.5", steer + " 0", "wait 0.3", steer + " 90", "wait 0.45", "wait 0.45" });
        }
        // A screen every half second at most, so that what shows for a second is seen.
        return showOften ? lines.SelectMany(l => l.StartsWith("wait") ? new[] { l, "show" } : new[] { l }).ToArray() : lines.ToArray();
    }

    static string[] Play(params IEnumerable<string>[] parts)
    {
        return parts.SelectMany(p => p).ToArray();
    }

    // The values a label showed, in order.
    static List<string> Values(string screen, string path)
    {
        return Regex.Matches(screen, "^text " + Regex.Escape(path) + ": (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Trim()).ToList();
    }

    static float Percent(string text)
    {
        return float.Parse(text.TrimEnd('%'), CultureInfo.InvariantCulture);
    }

    [Fact]
    public void PlayStartsAMatchOnHomeLandWithTheHud()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(Play(Start, new[] { "wait 1", "show" }));
            Assert.DoesNotContain("Exception", screen);
            Assert.DoesNotContain("button Canvas/MainMenuUICtrl/endlessBtn", screen.Substring(screen.LastIndexOf("UpdateSkinDemoPanel startGame")));
            // The home land: 7 cells of the map's 7700.
            Assert.Contains("text Canvas/MyinfoUICtrl/mySizePerText: 0.09%", screen);
            Assert.Contains("text Canvas/MyinfoUICtrl/MyKillCountText: X0", screen);
            Assert.Contains("text Canvas/ChartCtrl/chartList[0]/NameText: You", screen);
            Assert.Matches("text Canvas/NameCtrl/text: HexSnake_\\d+", screen);
        }
    }

    [Fact]
    public void SteeringFollowsTheHandModeSetting()
    {
        using (GameRun run = new GameRun())
        {
            string[] toSwipe = { "wait 5", "tap Canvas/NewNoviceUICtrl/closeBtn", "tap Canvas/MainMenuUICtrl/SettingUICtrl.OpenBtn", "tap Canvas/SettingUICtrl/SwipeBtn", "tap Canvas/SettingUICtrl/CloseBtn", "tap Canvas/MainMenuUICtrl/endlessBtn", "wait 0.5" };
            string screen = run.Play(Play(toSwipe, new[] { "joy 0" }, Loops("swipe", 1, false), new[] { "show" }, Loops("touch", 1, false), new[] { "show" }));
            Assert.Contains("error: the joystick is off", screen);
            List<string> sizes = Values(screen, "Canvas/MyinfoUICtrl/mySizePerText");
            Assert.True(Percent(sizes[0]) > 0.09f, screen);
            Assert.True(Percent(sizes[1]) > Percent(sizes[0]), screen);
        }
    }

    [Fact]
    public void ClosingALoopCapturesLandAndTheHudShowsTheGain()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(Play(Start, new[] { "show" }, Loops("joy", 1, true)));
            Assert.DoesNotContain("Exception", screen);
            List<string> sizes = Values(screen, "Canvas/MyinfoUICtrl/mySizePerText");
            Assert.Equal("0.09%", sizes.First());
            Assert.True(Percent(sizes.Last()) > 0.09f, screen);
            Assert.Contains("text Canvas/MyinfoUICtrl/bestRecordText: Best: " + sizes.Last(), screen);
            Assert.Matches("text Canvas/MyinfoUICtrl/parentTrans/HoldSizeUp\\(Clone\\)/Text: \\+0\\.\\d+%", screen);
        }
    }

    // Rivals come for the player's trail; looping in and out of home, the player meets them. A
    // player who dies goes back to the menu and plays again (the taps do nothing while alive).
    [Fact]
    public void ARivalMetOutsideItsHomeDiesAndTheKillShowsTheStreakBanner()
    {
        using (GameRun run = new GameRun())
        {
            string[] again = { "tap Canvas/GameOverUICtrl/RestartBtn", "wait 1", "tap Canvas/RemoveInterUICtrl/closeBtn", "wait 1", "tap Canvas/MainMenuUICtrl/endlessBtn" };
            string screen = run.Play(Play(Start, Enumerable.Range(0, 30).SelectMany(i => Loops("joy", 10, true).Concat(again)).ToArray()));
            Assert.Contains("text Canvas/MyinfoUICtrl/MyKillCountText: X1", screen);
            Assert.Contains("text Canvas/MyinfoUICtrl/parentTrans/HoldSizeUp(Clone)/Text: Kill", screen);
            Assert.Contains("text Canvas/GameMainCtrl/parentTrans/LianSha(Clone)/Text: First Blood!", screen);
        }
    }

    // The first line of the chart on each screen.
    const string ChartTop = "text Canvas/ChartCtrl/chartList[0]/RankText:";

    // The chart's rows at one screen: name and size, top down.
    static List<KeyValuePair<string, float>> Chart(string screen)
    {
        return Regex.Matches(screen, @"^text Canvas/ChartCtrl/chartList\[\d\]/NameText: (.*)\ntext Canvas/ChartCtrl/chartList\[\d\]/SizeText: (.*)$", RegexOptions.Multiline)
            .Select(m => new KeyValuePair<string, float>(m.Groups[1].Value, Percent(m.Groups[2].Value.Trim()))).ToList();
    }

    [Fact]
    public void RivalsRoamAndCaptureLandDuringTheMatch()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(Play(Start, Loops("joy", 1, false), new[] { "show" }, Loops("joy", 2, false), new[] { "show" }));
            string[] shows = screen.Split(ChartTop);
            List<KeyValuePair<string, float>> before = Chart(ChartTop + shows[1]);
            List<KeyValuePair<string, float>> after = Chart(ChartTop + shows[2]);
            Assert.Equal(7, after.Count);
            Assert.All(after, row => Assert.True(row.Key != "You" && row.Value > 0.09f, screen));
            // The same rival (a short bar cuts its name to five letters) has grown.
            Assert.Contains(after, row => before.Any(b => (b.Key.StartsWith(row.Key) || row.Key.StartsWith(b.Key)) && b.Value < row.Value));
        }
    }

    [Fact]
    public void TheChartRanksEveryPlayerBySizeWithTheOwnRowAndBadge()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(Play(Start, new[] { "show", "images" }, Loops("joy", 2, false), new[] { "show", "images" }));
            string[] parts = screen.Split(ChartTop).Skip(1).Select(p => ChartTop + p).ToArray();
            // At the start everyone holds a home of 7 cells: the player heads the chart with the
            // first-place badge.
            Assert.Contains("image Canvas/NameCtrl/rankImage: 1", parts[0]);
            Assert.Equal(new KeyValuePair<string, float>("You", 0.09f), Chart(parts[0])[0]);
            // Rivals grow faster: the rows are in falling size, the player's own row shows below
            // them with its rank, and the badge is gone.
            List<float> sizes = Chart(parts[1]).Select(r => r.Value).ToList();
            Assert.Equal(sizes.OrderByDescending(v => v), sizes);
            Assert.DoesNotContain("image Canvas/NameCtrl/rankImage", parts[1]);
            Assert.True(int.Parse(Values(parts[1], "Canvas/ChartCtrl/playerChart/RankText").Single()) > 7, parts[1]);
            Assert.Equal(Values(parts[1], "Canvas/MyinfoUICtrl/mySizePerText"), Values(parts[1], "Canvas/ChartCtrl/playerChart/SizeText"));
            Assert.Equal("HexSn", Values(parts[1], "Canvas/ChartCtrl/playerChart/NameText").Single());
            Assert.Equal("X0", Values(parts[1], "Canvas/MyinfoUICtrl/MyKillCountText").Single());
        }
    }

    // J11: a player who dies with little land moves the AI rank down a step, and the new rank is
    // saved for the next launch.
    [Fact]
    public void DyingSmallMovesTheAIRankDownAndSavesIt()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 1");
            run.Save("CurrentAIRank", BitConverter.GetBytes(3));
            run.Play("wait 5", "tap Canvas/MainMenuUICtrl/endlessBtn", "wait 3", "joy 0", "wait 40");
            Assert.Equal(2, BitConverter.ToInt32(run.Saved("CurrentAIRank")));
        }
    }
}
