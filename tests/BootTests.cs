using System;
using System.IO;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootEndsAtTheMainMenuWithRivalsRoamingBehindIt()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play("wait 5", "show");
            Assert.DoesNotContain("Exception", screen);
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", screen);
        }
    }

    // J2: the server's switches are read (banner on, country saved and sent on the next request).
    [Fact]
    public void RemoteConfigTurnsTheBannerOnAndItsCountryGoesWithTheNextRequest()
    {
        using (GameRun run = new GameRun())
        {
            string first = run.Play("wait 3");
            Assert.Contains("config?os=android&country=-1", first);
            Assert.Contains("jsonCountryCode:US", first);
            Assert.Contains("requeset banner ads", first);
            Assert.Contains("config?os=android&country=US", run.Play("wait 1"));
        }
    }

    // J2 with the server stopped: the defaults stand (no banner, subscribe switch off, so closing
    // the intro offers no VIP), and boot still ends at the menu.
    [Fact]
    public void WithTheServerStoppedTheDefaultsStandAndBootEndsAtTheMenu()
    {
        using (GameRun run = new GameRun(withServer: false))
        {
            string screen = run.Play("wait 5", "show", "tap Canvas/NewNoviceUICtrl/closeBtn", "wait 1", "show");
            Assert.Contains("Server Error", screen);
            Assert.Contains("requeset interstitial ads", screen);
            Assert.DoesNotContain("requeset banner ads", screen);
            Assert.Contains("button Canvas/MainMenuUICtrl/endlessBtn", screen);
            Assert.DoesNotContain("button Canvas/VipBuyUICtrl/closeBtn", screen);
        }
    }

    // J42: the mission line is text 1 of the table, in the system language, its value filled in.
    [Fact]
    public void TextsComeFromTheTableInTheSystemLanguage()
    {
        using (GameRun run = new GameRun())
        {
            Assert.Contains("describeText: Kill 2 enemies in one game", run.Play("wait 5", "show"));
            run.Settings["GAME_LANGUAGE"] = "Chinese";
            Assert.Contains("describeText: 一局中击杀2个敌人", run.Play("wait 5", "show"));
        }
    }

    // J40, J39: the guide pages with next and closes; the intro closes into the VIP offer
    // (subscribe switch on); on the second launch neither shows, the offline video-skin popup
    // does (J24) and closing hides it.
    [Fact]
    public void FirstLaunchShowsGuideAndIntroThenTheLaterLaunchOnlyTheOfflinePopup()
    {
        using (GameRun run = new GameRun())
        {
            string first = run.Play("wait 5", "tap Canvas/GuaidUICtrl/cg1/NextBtn1", "show",
                "tap Canvas/GuaidUICtrl/cg2/NextBtn2", "tap Canvas/NewNoviceUICtrl/closeBtn", "wait 1", "show");
            Assert.DoesNotContain("error:", first);
            Assert.DoesNotContain("button Canvas/GuaidUICtrl/cg1/NextBtn1", first);
            Assert.Equal(1, GameRun.Count(first, "button Canvas/GuaidUICtrl/cg2/NextBtn2"));
            Assert.Equal(1, GameRun.Count(first, "button Canvas/NewNoviceUICtrl/closeBtn"));
            Assert.Contains("button Canvas/VipBuyUICtrl/closeBtn", first);
            Assert.DoesNotContain("offlineVideo", first);

            string later = run.Play("wait 5", "show", "tap Canvas/MainMenuUICtrl/offlineCg/offlineClose", "wait 1", "show");
            Assert.DoesNotContain("error:", later);
            Assert.DoesNotContain("GuaidUICtrl/cg", later);
            Assert.DoesNotContain("NewNoviceUICtrl/closeBtn", later);
            Assert.Equal(1, GameRun.Count(later, "button Canvas/MainMenuUICtrl/offlineCg/offlineVideo"));
        }
    }

    // J24: watching the offline popup's video unlocks its suit (and the unlock popup follows).
    [Fact]
    public void OfflinePopupVideoUnlocksItsSkin()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 3");
            string later = run.Play("wait 5", "tap Canvas/MainMenuUICtrl/offlineCg/offlineVideo", "wait 2", "show");
            Assert.Contains("[ads stand-in] rewarded video shown", later);
            Assert.Contains("unlock suitid = ", later);
            Assert.Contains("button Canvas/SkinUnlockUICtrl/okBtn", later);
            Assert.DoesNotContain("button Canvas/MainMenuUICtrl/offlineCg/offlineVideo", later);
        }
    }

    // J33: the next calendar day adds one to the streak; a gap of more days starts it again.
    [Fact]
    public void LoginStreakCountsConsecutiveDaysAndRestartsAfterAGap()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 1");
            Assert.Equal(1, BitConverter.ToInt32(run.Saved("AccLogin_mission")));
            run.Save("MyLoginTime", BitConverter.GetBytes(DateTime.Today.AddDays(-1).ToBinary()));
            run.Play("wait 1");
            Assert.Equal(2, BitConverter.ToInt32(run.Saved("AccLogin_mission")));
            run.Play("wait 1");
            Assert.Equal(2, BitConverter.ToInt32(run.Saved("AccLogin_mission")));
            run.Save("MyLoginTime", BitConverter.GetBytes(DateTime.Today.AddDays(-3).ToBinary()));
            run.Play("wait 1");
            Assert.Equal(1, BitConverter.ToInt32(run.Saved("AccLogin_mission")));
        }
    }

    // J41: with no network the prompt shows after 2 s, and "later" hides it.
    [Fact]
    public void WithoutNetworkThePromptShowsAfterTwoSecondsAndLaterHidesIt()
    {
        using (GameRun run = new GameRun())
        {
            run.Settings["GAME_NETWORK"] = "none";
            string screen = run.Play("wait 1", "show", "wait 2", "show", "tap Canvas/NetSettingUICtrl/laterBtn", "show");
            Assert.Equal(1, GameRun.Count(screen, "button Canvas/NetSettingUICtrl/laterBtn"));
        }
    }
}
