using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Death, revive, game over and the video offers, played as a player: start a match from the menu
// and steer into the wall.
public class DeathTests
{
    static readonly string[] StartAndHitTheWall = { "wait 5", "tap Canvas/MainMenuUICtrl/endlessBtn", "wait 3", "joy 0", "wait 40" };

    // The command repeated each second for the given seconds.
    static IEnumerable<string> EverySecond(int seconds, params string[] commands)
    {
        return Enumerable.Range(0, seconds).SelectMany(i => new[] { "wait 1" }.Concat(commands));
    }

    static string After(string output, string marker)
    {
        return output.Substring(output.IndexOf("unknown command " + marker));
    }

    [Fact]
    public void BelowTheReviveThresholdTheWallLeadsStraightToGameOverWithAreaAndKills()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(StartAndHitTheWall.Concat(new[] { "show" }).ToArray());
            Assert.DoesNotContain("Exception", screen);
            Assert.DoesNotContain("Canvas/ReviveUICtrl/ReviveBtn", screen);
            Assert.Contains("button Canvas/GameOverUICtrl/RestartBtn", screen);
            Assert.Matches(@"text Canvas/GameOverUICtrl/SizePercentText: 0\.\d+%", screen);
            Assert.Matches(@"text Canvas/GameOverUICtrl/KillCountText: \d+", screen);
        }
    }

    // On a device whose numbers take a decimal comma, the data's dot decimals (the game-over delay
    // of 1.5 s, the AI profiles that a death re-applies) still read as written.
    [Fact]
    public void InACommaDecimalLocaleTheWallLeadsToGameOverAfterTheConfiguredDelay()
    {
        using (GameRun run = new GameRun())
        {
            run.Settings["LC_ALL"] = "fr_FR.UTF-8";
            string screen = run.Play(StartAndHitTheWall.Take(4).Concat(new[] { "wait 10", "show" }).ToArray());
            Assert.DoesNotContain("Exception", screen);
            Assert.Contains("button Canvas/GameOverUICtrl/RestartBtn", screen);
        }
    }

    // J14: five minutes after the launch, on another day than the last prompt, a death below the
    // revive threshold asks for a rating; five stars record it, open the store page and go on to
    // game over.
    [Fact]
    public void AfterFiveMinutesOnAnotherDayDeathAsksForARatingAndFiveStarsOpenTheStore()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 1");
            string prefs = Path.Combine(run.SaveFolder, "PlayerPrefs.json");
            File.WriteAllText(prefs, File.ReadAllText(prefs).Replace(DateTime.Today.ToString(), DateTime.Today.AddDays(-1).ToString()));
            run.PauseFirst = TimeSpan.FromSeconds(301);
            string output = run.Play(StartAndHitTheWall.Concat(new[] { "show", "tap Canvas/ScoreGuideUICtrl/starBtn5", "wait 1", "show" }).ToArray());
            Assert.Contains("button Canvas/ScoreGuideUICtrl/starBtn5", output);
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", output);
            Assert.Contains("button Canvas/GameOverUICtrl/RestartBtn", output);
            Assert.Contains("\"scorestatu\": 1", File.ReadAllText(prefs));
        }
    }

    [Fact]
    public void ReviveWatchesAVideoAndPlaysOnAtMostThreeTimesARoundThenTheUnlockShowsOnTheMenu()
    {
        using (GameRun run = new GameRun(configPath: GameRun.Config(("holdSize", 0))))
        {
            List<string> commands = StartAndHitTheWall.Take(4).ToList();
            commands.AddRange(EverySecond(80, "tap Canvas/ReviveUICtrl/ReviveBtn"));
            commands.AddRange(new[] { "wait 3", "M1", "show", "tap Canvas/GameOverUICtrl/RestartBtn", "wait 1", "tap Canvas/RemoveInterUICtrl/closeBtn", "wait 2", "show" });
            string output = run.Play(commands.ToArray());
            Assert.DoesNotContain("Exception", output);
            // Each revive plays a video, puts the player back in play, and it dies at the wall again.
            Assert.Equal(3, GameRun.Count(output, "reviveTimes = "));
            Assert.Equal(3, GameRun.Count(output, "[ads stand-in] rewarded video shown"));
            // The fourth death goes to game over; three revives unlocked task suit 5.
            Assert.Contains("button Canvas/GameOverUICtrl/RestartBtn", After(output, "M1"));
            Assert.Contains("unlock skin taskid = 5", output);
            Assert.Contains("button Canvas/SkinUnlockUICtrl/okBtn", output);
        }
    }

    [Fact]
    public void ReviveDeclinedOrTimedOutGoesToGameOver()
    {
        using (GameRun run = new GameRun(configPath: GameRun.Config(("holdSize", 0))))
        {
            List<string> commands = StartAndHitTheWall.Take(4).ToList();
            commands.AddRange(EverySecond(40, "tap Canvas/ReviveUICtrl/NoBtn"));
            commands.Add("show");
            string declined = run.Play(commands.ToArray());
            Assert.Contains("button Canvas/GameOverUICtrl/RestartBtn", declined);

            commands = StartAndHitTheWall.Take(4).ToList();
            commands.AddRange(EverySecond(45, "show"));
            string timedOut = run.Play(commands.ToArray());
            Assert.Contains("button Canvas/ReviveUICtrl/ReviveBtn", timedOut);
            Assert.Contains("button Canvas/GameOverUICtrl/RestartBtn", timedOut.Substring(timedOut.LastIndexOf("Canvas/ReviveUICtrl/")));
            Assert.DoesNotContain("reviveTimes = ", declined + timedOut);
            Assert.DoesNotContain("rewarded video shown", declined + timedOut);
        }
    }

    [Fact]
    public void RestartGoesThroughTheInterstitialPolicyBackToTheMenuAndCountsTheGames()
    {
        using (GameRun run = new GameRun(configPath: GameRun.Config(("RVRemoveInter_Switch", 0))))
        {
            string[] restart = { "tap Canvas/GameOverUICtrl/RestartBtn", "wait 2", "show" };
            // First game over: the interstitial (interval passed); second: none (one game of two).
            string output = run.Play(StartAndHitTheWall.Concat(restart).Concat(new[] { "M1" }).Concat(StartAndHitTheWall.Skip(1)).Concat(restart).ToArray());
            string first = output.Substring(0, output.IndexOf("unknown command M1"));
            string second = After(output, "M1");
            Assert.Contains("[ads stand-in] interstitial shown", first);
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", first);
            Assert.DoesNotContain("interstitial shown", second);
            Assert.DoesNotContain("rewarded video shown", second);
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", second);
            Assert.Equal(2, BitConverter.ToInt32(run.Saved("GameCount")));
        }
    }

    [Fact]
    public void TheInterstitialTurnsIntoARewardedVideoByTheConfig()
    {
        using (GameRun run = new GameRun(configPath: GameRun.Config(("RVRemoveInter_Switch", 0), ("lastVideoWatchDis", 0))))
        {
            string output = run.Play(StartAndHitTheWall.Concat(new[] { "tap Canvas/GameOverUICtrl/RestartBtn", "wait 2", "show" }).ToArray());
            Assert.Contains("[ads stand-in] rewarded video shown", output);
            Assert.DoesNotContain("interstitial shown", output);
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", output);
        }
    }

    // When the first request of each ad unit finds no ad, the failure brings a new request: the
    // restart shows the interstitial and the coin shop's video plays.
    [Fact]
    public void AdsThatFindNoAdAtFirstAreRequestedAgain()
    {
        using (GameRun run = new GameRun(configPath: GameRun.Config(("RVRemoveInter_Switch", 0))))
        {
            run.Settings["GAME_NO_FILL"] = "1";
            string output = run.Play(StartAndHitTheWall.Concat(new[] { "tap Canvas/GameOverUICtrl/RestartBtn", "wait 2",
                "tap Canvas/MainMenuUICtrl/CoinShopUICtrl.OpenBtn", "wait 1", "tap Canvas/CoinShopUICtrl/video/CoinBtn", "wait 2" }).ToArray());
            Assert.Contains("[ads stand-in] interstitial shown", output);
            Assert.Contains("[ads stand-in] rewarded video shown", output);
        }
    }

    [Fact]
    public void TheNextRoundPowerUpVideoRestartsWithThePowerUpUntilItExpires()
    {
        using (GameRun run = new GameRun())
        {
            // Circling near home for 25 s keeps the player alive past the 20 s power-up.
            IEnumerable<string> circle = Enumerable.Range(0, 16).SelectMany(i => new[] { "joy 0", "wait 0.4", "joy 90", "wait 0.4", "joy 180", "wait 0.4", "joy 270", "wait 0.4" });
            List<string> commands = StartAndHitTheWall.Concat(new[] { "show", "tap Canvas/GameOverUICtrl/skinDemoBtn", "wait 1", "joy 0", "wait 30", "M1" }).ToList();
            commands.AddRange(new[] { "tap Canvas/GameOverUICtrl/skinDemoBtn", "wait 1" });
            commands.AddRange(circle);
            commands.AddRange(new[] { "M2", "joy 0", "wait 40", "show" });
            string output = run.Play(commands.ToArray());
            Assert.DoesNotContain("Exception", output);
            string firstRestart = output.Substring(0, output.IndexOf("unknown command M1"));
            Assert.Contains("[ads stand-in] rewarded video shown", firstRestart);
            // The offer names the power-up; the death within its 20 s (the wall is at most about 20 s
            // away) takes it off again.
            Assert.Contains(firstRestart.Contains("start faster next round") ? "speedup prop" : "big prop", firstRestart);
            string expired = After(output, "M2");
            Assert.DoesNotContain("speedup prop", expired);
            Assert.DoesNotContain("big prop", expired);
            Assert.Contains("button Canvas/GameOverUICtrl/RestartBtn", expired);
        }
    }

    [Fact]
    public void TheSkipInterstitialsVideoEndsThemForTheSessionAndClosingShowsOne()
    {
        using (GameRun run = new GameRun())
        {
            string[] restart = { "tap Canvas/GameOverUICtrl/RestartBtn", "wait 1", "show" };
            List<string> commands = StartAndHitTheWall.Concat(restart).ToList();
            commands.AddRange(new[] { "tap Canvas/RemoveInterUICtrl/okBtn", "wait 2", "show", "M1" });
            commands.AddRange(StartAndHitTheWall.Skip(1).Concat(restart));
            string watched = run.Play(commands.ToArray());
            Assert.Contains("button Canvas/RemoveInterUICtrl/okBtn", watched);
            Assert.Contains("[ads stand-in] rewarded video shown", watched);
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", watched);
            Assert.DoesNotContain("RemoveInterUICtrl", After(watched, "M1"));
            Assert.DoesNotContain("interstitial shown", watched);

            string closed = run.Play(StartAndHitTheWall.Concat(restart).Concat(new[] { "tap Canvas/RemoveInterUICtrl/closeBtn", "wait 2", "show" }).ToArray());
            Assert.Contains("[ads stand-in] interstitial shown", closed);
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", closed);
        }
    }
}
