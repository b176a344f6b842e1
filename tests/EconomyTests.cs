using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Coins, eggs, gifts, sign-in, missions, leaderboard, settings and purchases (J27-J32, J34-J38).
public class EconomyTests
{
    const string Shop = "tap Canvas/MainMenuUICtrl/ShopUICtrl.OpenBtn";

    // One game: start, run into the wall until game over, back to the menu.
    static readonly string[] Game =
    {
        "tap Canvas/MainMenuUICtrl/endlessBtn", "wait 1", "joy 0", "wait 25",
        "tap Canvas/GameOverUICtrl/RestartBtn", "wait 1", "tap Canvas/RemoveInterUICtrl/closeBtn", "wait 2",
    };

    // J27: a rewarded video gives 100 coins, kept to the next launch; a coin pack goes to billing,
    // which knows no such product, and gives nothing.
    [Fact]
    public void CoinShopVideoGivesHundredCoinsAndAPackGivesNothing()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/CoinShopUICtrl.OpenBtn", "wait 1",
                "tap Canvas/CoinShopUICtrl/video/CoinBtn", "wait 2", "tap Canvas/CoinShopUICtrl/coin1/CoinBtn", "wait 1",
                "tap Canvas/CoinShopUICtrl/CloseBtn", Shop, "wait 1", "show");
            Assert.Contains("[ads stand-in] rewarded video shown", screen);
            Assert.Contains("productId = hexsnake.coin1", screen);
            Assert.Contains("BuyProductID: FAIL", screen);
            Assert.Equal(100, Coins(screen));
            Assert.Equal(100, Coins(run.Play("wait 5", Shop, "wait 1", "show")));
        }
    }

    // J28: a gift bundle goes to billing, which knows no such product: no gift box, no coins.
    [Fact]
    public void GiftBundleUnpaidOpensNothing()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/CoinShopUICtrl.OpenBtn", "wait 1",
                "tap Canvas/CoinShopUICtrl/gift1/CoinBtn", "tap Canvas/CoinShopUICtrl/gift3/CoinBtn", "wait 5", "show");
            Assert.Contains("productId = hexsnake.gift1", screen);
            Assert.Contains("productId = hexsnake.gift3", screen);
            Assert.DoesNotContain("[store stand-in]", screen);
            Assert.DoesNotContain("Canvas/GiftUICtrl/CloseBtn", screen);
            Assert.Contains("button Canvas/CoinShopUICtrl/gift1/CoinBtn", screen);
        }
    }

    // J28 paid, in this process (the suite's one in-process game): even with the store set to
    // pay, the gift bundle never reaches it (Purchaser registers only hexsnake.noads), so no box
    // opens and no skin is given; the pay then goes to the next purchase of a registered product
    // (remove ads), which hides its button.
    [Fact]
    public void GiftBundlePaidStillNeverReachesTheStore()
    {
        string save = Directory.CreateTempSubdirectory("hexland-").FullName;
        int port = GameRun.FreePort();
        ConfigServer server = new ConfigServer(port, Path.Combine(AppContext.BaseDirectory, "config.json"));
        server.Start();
        try
        {
            Engine.SaveFolder = save;
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/config?os=android");
            Scene scene = Scene.Load();
            StringWriter screen = new StringWriter();
            Commands commands = new Commands(scene, screen);
            commands.Execute("wait 5");
            int skins = GlobalPersistanceData.Instance.EggBuyList.Count;
            commands.Execute("tap Canvas/MainMenuUICtrl/CoinShopUICtrl.OpenBtn");
            commands.Execute("wait 1");
            StandInStore.PayNextPurchase();
            commands.Execute("tap Canvas/CoinShopUICtrl/gift1/CoinBtn");
            commands.Execute("wait 5");
            commands.Execute("show");
            Assert.DoesNotContain("Canvas/GiftUICtrl/CloseBtn", screen.ToString());
            Assert.Equal(skins, GlobalPersistanceData.Instance.EggBuyList.Count);
            Assert.Equal(0, GlobalPersistanceData.Instance.CoinCount.Value);

            commands.Execute("tap Canvas/CoinShopUICtrl/CloseBtn");
            commands.Execute("tap Canvas/MainMenuUICtrl/noadsBtn");
            commands.Execute("wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("Hw_NoAds", 0));
            Assert.False(scene.Find("Canvas/MainMenuUICtrl/noadsBtn").activeSelf);
        }
        finally
        {
            server.Stop();
        }
    }

    // J29: video draws unlock skins, three a day; then with no coins the coin draw is refused
    // (only the coin-lack button); with 300 coins it draws and costs them. The day's count is kept.
    [Fact]
    public void EggDrawsByVideoThreeADayThenByCoinsOnlyWhenAffordable()
    {
        using (GameRun run = new GameRun())
        {
            string egg = "tap Canvas/MainMenuUICtrl/EggAwardCtrl.OpenBtn";
            string video = "tap Canvas/EggAwardCtrl/videoBtn";
            string screen = run.Play("wait 5", egg, video, "wait 6", video, "wait 6", video, "wait 6", "show");
            Assert.Equal(3, Regex.Matches(screen, "skinId\\d+").Count);
            Assert.Contains("button Canvas/EggAwardCtrl/coinLackBtn", screen);
            Assert.DoesNotContain("button Canvas/EggAwardCtrl/GetBtn", screen);
            Assert.DoesNotContain("button Canvas/EggAwardCtrl/videoBtn", screen);

            string coins = "tap Canvas/CoinShopUICtrl/video/CoinBtn";
            screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/CoinShopUICtrl.OpenBtn", "wait 1", coins, "wait 2", coins, "wait 2", coins, "wait 2",
                "tap Canvas/CoinShopUICtrl/CloseBtn", egg, "wait 1", "show", "tap Canvas/EggAwardCtrl/GetBtn", "wait 1",
                "tap Canvas/EggAwardCtrl/CloseBtn", Shop, "wait 1", "show");
            Assert.Contains("button Canvas/EggAwardCtrl/GetBtn", screen);
            Assert.DoesNotContain("button Canvas/EggAwardCtrl/videoBtn", screen);
            Assert.Single(Regex.Matches(screen, "skinId\\d+"));
            Assert.Equal(0, Coins(screen));
        }
    }

    // J29 with the egg mission current: one draw completes it, pays 50 coins and moves on.
    [Fact]
    public void EggDrawAdvancesTheEggMission()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 1");
            run.Save("CurrentMission", BitConverter.GetBytes(8));
            string screen = run.Play("wait 5", "show", "tap Canvas/MainMenuUICtrl/EggAwardCtrl.OpenBtn",
                "tap Canvas/EggAwardCtrl/videoBtn", "wait 5", "tap Canvas/EggAwardCtrl/CloseBtn", Shop, "wait 1", "show");
            Assert.Contains("describeText: Open 1 eggs", screen);
            Assert.Contains("describeText: Log in on 2 days", screen);
            Assert.Equal(50, Coins(screen));
        }
    }

    // J30: when ready, claiming plays a video, gives coins in the configured range and restarts
    // the countdown, which the next launch keeps.
    [Fact]
    public void GiftPackageClaimGivesCoinsInRangeAndRestartsTheCountdown()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/GiftPackageUICtrl.OpenBtn", "wait 1",
                "tap Canvas/GiftPackageUICtrl/GetBtn", "wait 2", "show", "tap Canvas/GiftPackageUICtrl/CloseBtn", Shop, "wait 1", "show");
            Assert.Contains("[ads stand-in] rewarded video shown", screen);
            Assert.InRange(Coins(screen), 50, 200);
            Assert.Matches("text Canvas/GiftPackageUICtrl/timeText: 1:\\d+S", screen);
            Assert.DoesNotContain("button Canvas/GiftPackageUICtrl/GetBtn", screen);

            screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/GiftPackageUICtrl.OpenBtn", "wait 1", "show");
            Assert.Matches("text Canvas/GiftPackageUICtrl/timeText: 1:\\d+S", screen);
            Assert.DoesNotContain("button Canvas/GiftPackageUICtrl/GetBtn", screen);
        }
    }

    // J31: today's slot (day 1) gives its 50 coins once; the next launch the same day offers none.
    [Fact]
    public void SignInGivesTodaysCoinsOnce()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/SignAwardCtrl.OpenBtn", "wait 1", "show",
                "tap Canvas/SignAwardCtrl/GetBtn", "tap Canvas/SignAwardCtrl/CloseBtn", Shop, "wait 1", "show");
            Assert.Contains("text Canvas/SignAwardCtrl/signList[0]/describText: 50", screen);
            Assert.Contains("text Canvas/SignAwardCtrl/signList[6]/describText: Skin", screen);
            Assert.Contains("button Canvas/SignAwardCtrl/GetBtn", screen);
            Assert.Equal(50, Coins(screen));

            screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/SignAwardCtrl.OpenBtn", "wait 1", "show", Shop, "wait 1", "show");
            Assert.DoesNotContain("button Canvas/SignAwardCtrl/GetBtn", screen);
            Assert.Equal(50, Coins(screen));
        }
    }

    // J32: the mission shows with its progress; the skip button appears after five games (kept to
    // the next launch) and a video skips to the next mission, hiding the button again.
    [Fact]
    public void MissionSkipByVideoAppearsAfterFiveGames()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(new[] { "wait 5", "show" }.Concat(Games(4)).Append("show").ToArray());
            Assert.Contains("describeText: Kill 2 enemies in one game", screen);
            Assert.Contains("statuText: 0/2", screen);
            Assert.DoesNotContain("skipBtn", screen);

            screen = run.Play(new[] { "wait 5" }.Concat(Games(1))
                .Concat(new[] { "show", "tap Canvas/MainMenuUICtrl/MissionUICtrl_Menu/skipCg/skipBtn", "wait 3", "show" }).ToArray());
            Assert.Contains("button Canvas/MainMenuUICtrl/MissionUICtrl_Menu/skipCg/skipBtn", screen);
            Assert.Contains("[ads stand-in] rewarded video shown", screen);
            string after = screen.Substring(screen.LastIndexOf("rewarded video shown"));
            Assert.Contains("describeText: Occupy 10% of the map in one game", after);
            Assert.DoesNotContain("skipBtn", after);
        }
    }

    // J32: the "play 3 games" mission counts games in the match, completes on the third, pays
    // its coins and moves on to the next mission.
    [Fact]
    public void MissionCompletesFromGamesPaysAndMovesOn()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 1");
            run.Save("CurrentMission", BitConverter.GetBytes(2));
            string screen = run.Play(new[] { "wait 5", "show" }.Concat(Games(2)).Append("show").ToArray());
            Assert.Contains("describeText: Play 3 games", screen);
            Assert.Contains("statuText: 2/3", screen);

            screen = run.Play(new[] { "wait 5" }.Concat(Games(1)).Concat(new[] { "show", Shop, "wait 1", "show" }).ToArray());
            Assert.DoesNotContain("describeText: Play 3 games", screen);
            Assert.True(Coins(screen) >= 50);
        }
    }

    // J32: a mission done in the first ten seconds of a match (rank 5, reached at the start) still
    // lets the match count for the next one, "play 3 games".
    [Fact]
    public void AMatchCountsForTheGamesMissionAfterAMissionDoneInItsFirstSeconds()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 1");
            // The second mission of the order becomes the rank mission, before the games mission.
            byte[] order = run.Saved("MissionOrderList");
            System.Text.Encoding.ASCII.GetBytes("mission4").CopyTo(order, System.Text.Encoding.ASCII.GetString(order).IndexOf("mission2"));
            run.Save("MissionOrderList", order);
            run.Save("CurrentMission", BitConverter.GetBytes(1));
            string screen = run.Play(new[] { "wait 5", "show" }.Concat(Games(1)).Append("show").ToArray());
            Assert.Contains("describeText: Reach rank 5 in one game", screen);
            Assert.Contains("describeText: Play 3 games", screen);
            Assert.Contains("statuText: 1/3", screen);
        }
    }

    // J32: the "get a common land skin" mission counts a common land skin bought in the shop, and
    // the next mission follows.
    [Fact]
    public void TheSkinMissionCountsALandSkinBoughtInTheShop()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 1");
            run.Save("CurrentMission", BitConverter.GetBytes(10));
            string screen = run.Play("wait 5", "show",
                "tap Canvas/MainMenuUICtrl/CoinShopUICtrl.OpenBtn", "wait 1",
                "tap Canvas/CoinShopUICtrl/video/CoinBtn", "wait 1", "tap Canvas/CoinShopUICtrl/video/CoinBtn", "wait 1",
                "tap Canvas/CoinShopUICtrl/CloseBtn", Shop, "wait 1", "tap Canvas/ShopUICtrl/AreaToggle", "wait 0.5",
                "tap Canvas/ShopUICtrl/AreaCG/AreaSkinUICtrl/areaSkins[5]/priceBtn", "wait 0.5", "tap Canvas/ShopUICtrl/CloseBtn", "wait 1", "show");
            string[] missions = Regex.Matches(screen, "describeText: (.*)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "Unlock a new common territory skin", "Play 3 games in Endless mode" }, missions);
        }
    }

    // J34: the rank button opens the leaderboard stand-in; the best area is reported at start and
    // again when a game raises it.
    [Fact]
    public void LeaderboardOpensAndGetsTheBestAreaWhenItChanges()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(new[] { "wait 5", "tap Canvas/MainMenuUICtrl/rankBtn" }.Concat(Games(1)).ToArray());
            Assert.Contains("[leaderboard stand-in] leaderboard asked for", screen);
            Assert.Contains("[leaderboard stand-in] best area reported: 0", screen);
            Assert.Contains("[leaderboard stand-in] best kills reported: 0", screen);
            Assert.Matches("best area reported: [1-9]", screen);
        }
    }

    // J35: sound off mutes, vibration off, swipe control; the next launch starts muted, with
    // vibration off and no joystick in the match.
    [Fact]
    public void SettingsMuteVibrationAndSwipeAreSaved()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/SoundBtn", "tap Canvas/MainMenuUICtrl/VibrateBtn",
                "tap Canvas/MainMenuUICtrl/SettingUICtrl.OpenBtn", "wait 1", "tap Canvas/SettingUICtrl/SwipeBtn");
            Assert.Contains("[audio stand-in] everything muted", screen);
            Assert.False(run.Saved("VibratePlay")[0] != 0);

            screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/endlessBtn", "wait 2", "joy 0");
            Assert.Contains("[audio stand-in] everything muted", screen);
            Assert.DoesNotContain("everything unmuted", screen);
            Assert.Contains("error: the joystick is off", screen);

            screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/SettingUICtrl.OpenBtn", "wait 1", "tap Canvas/SettingUICtrl/AudioBtn",
                "tap Canvas/SettingUICtrl/joystickBtn", "tap Canvas/SettingUICtrl/CloseBtn", "tap Canvas/MainMenuUICtrl/endlessBtn", "wait 2", "joy 0");
            Assert.Contains("[audio stand-in] everything unmuted", screen);
            Assert.DoesNotContain("error:", screen);
        }
    }

    // J36: remove ads goes to billing, unpaid: the button and the banner stay; restore stays greyed
    // out (the saved flag is 0), also on the next launch.
    [Fact]
    public void RemoveAdsUnpaidKeepsAdsAndRestoreStaysOff()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/noadsBtn", "wait 1", "tap Canvas/MainMenuUICtrl/RestoreBtn", "wait 1", "show");
            Assert.Contains("[store stand-in] purchase not paid: hexsnake.noads", screen);
            Assert.Contains("error: Canvas/MainMenuUICtrl/RestoreBtn is not interactable", screen);
            Assert.Contains("button Canvas/MainMenuUICtrl/noadsBtn", screen);

            screen = run.Play("wait 5", "show");
            Assert.Contains("requeset banner ads", screen);
            Assert.Contains("button Canvas/MainMenuUICtrl/noadsBtn", screen);
        }
    }

    // J37, J38: with the subscribe switch on the VIP offer shows; buying asks billing for a product
    // it does not know, so nothing changes; the perks panel refuses a non-subscriber. With the
    // switch off the offer's button is hidden.
    [Fact]
    public void VipOfferFollowsTheSwitchAndUnpaidChangesNothing()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "show", "tap Canvas/MainMenuUICtrl/subscribeGo/VipBuyUICtrl.openBtn", "wait 1",
                "tap Canvas/VipBuyUICtrl/priceBtn2", "tap Canvas/VipBuyUICtrl/buyBtn", "wait 1", "tap Canvas/MainMenuUICtrl/VipSignUI.openBtn", "wait 1", "show");
            Assert.Contains("button Canvas/MainMenuUICtrl/subscribeGo/VipBuyUICtrl.openBtn", screen);
            Assert.Contains("productId = ios.hexland.subscribe01", screen);
            Assert.Contains("BuyProductID: FAIL", screen);
            Assert.Contains("button Canvas/VipBuyUICtrl/buyBtn", screen);
            Assert.DoesNotContain("Canvas/VipSignUI/getBtn", screen);
        }
        using (GameRun run = new GameRun(configPath: GameRun.Config(("subscribe_switch", 0))))
        {
            string screen = run.Play("wait 5", "show");
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", screen);
            Assert.DoesNotContain("VipBuyUICtrl.openBtn", screen);
        }
    }

    static string[] Games(int count)
    {
        return Enumerable.Repeat(Game, count).SelectMany(g => g).ToArray();
    }

    // The coin balance the shop shows last.
    static int Coins(string screen)
    {
        MatchCollection m = Regex.Matches(screen, "text Canvas/ShopUICtrl/coinText: (\\d+)");
        Assert.NotEmpty(m);
        return int.Parse(m[m.Count - 1].Groups[1].Value);
    }
}
