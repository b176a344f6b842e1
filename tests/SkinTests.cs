using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The player's name, the suit carousel and its unlocks (tasks, videos, the menu's featured skin),
// the new-unlock popup and the skin shop, played through the host.
public class SkinTests
{
    const string Menu = "Canvas/MainMenuUICtrl/";
    const string Carousel = "Canvas/SnapCharMgr/";
    const string Drag = "drag Canvas/SnapCharMgr/scrollRect ";
    const string Cell = "350";
    const string AreaSkins = "Canvas/ShopUICtrl/AreaCG/AreaSkinUICtrl/areaSkins";

    // Past the first-launch note, so that the in-match panels show.
    static readonly string[] Start = { "wait 5", "tap Canvas/NewNoviceUICtrl/closeBtn" };

    static string[] Then(params string[][] parts)
    {
        return parts.SelectMany(p => p).ToArray();
    }

    // The player's own chart row during a match ("You", or the extra row below the top seven):
    // its images are named by the player's trail colour (colour 40NN shows 10NN and 20NN).
    static string PlayerChartImage(string screen)
    {
        Match row = Regex.Match(screen, @"text (Canvas/ChartCtrl/chartList\[\d\])/NameText: You");
        string path = row.Success ? row.Groups[1].Value : "Canvas/ChartCtrl/playerChart";
        return Regex.Matches(screen, "image " + Regex.Escape(path) + "/RankImage: (\\S+)").Last().Groups[1].Value;
    }

    // Dies at a wall (steering one way) and takes the revive video each time it is offered, for
    // about a minute: three revives, then the fourth death ends the match.
    static string[] DieAndRevive()
    {
        return Enumerable.Range(0, 60).SelectMany(i => new[] { "joy 0", "wait 1", "tap Canvas/ReviveUICtrl/ReviveBtn", "images" }).ToArray();
    }

    [Fact]
    public void NameIsCutToTwentyCharactersKeptAndCarriedIntoTheMatch()
    {
        using (GameRun run = new GameRun())
        {
            string first = run.Play(Then(Start, new[] { "type " + Menu + "inputField Bartholomew Fitzgerald Jones", "tap " + Menu + "endlessBtn", "wait 2", "show" }));
            Assert.Contains("text Canvas/NameCtrl/text: Bartholomew Fitzgera\n", first);
            string second = run.Play("wait 5", "tap " + Menu + "endlessBtn", "wait 2", "show");
            Assert.Contains("text Canvas/NameCtrl/text: Bartholomew Fitzgera\n", second);
            string third = run.Play("wait 5", "type " + Menu + "inputField", "tap " + Menu + "endlessBtn", "wait 2", "show");
            Assert.Contains("text Canvas/NameCtrl/text: HexSnake_6893\n", third);
        }
    }

    [Fact]
    public void CarouselVideoUnlocksASuitThatIsSelectedSavedAndWornInTheNextMatch()
    {
        using (GameRun run = new GameRun())
        {
            // Cell 25 is the first video suit (suit 21: head 1021, trail colour 4009).
            string first = run.Play(Then(Start, new[] {
                "tap " + Menu + "TaskBtn", "wait 1", Drag + "-" + (25 * 350), "wait 1", "show",
                "tap " + Carousel + "videoBtn", "wait 1",
                // It now sits in cell 1 and is selected; back to the default suit and select it,
                // then to the new one again.
                Drag + Cell, "wait 1", "tap " + Carousel + "selectBtn", "wait 0.5", "images",
                Drag + "-" + Cell, "wait 1", "tap " + Carousel + "selectBtn", "wait 0.5", "images",
                "tap " + Carousel + "closeBtn" }));
            Assert.Contains("text " + Carousel + "descriptText: Watch a video to unlock this skin", first);
            Assert.Contains("[ads stand-in] rewarded video shown", first);
            Assert.DoesNotContain("Exception", first);
            string[] heads = Regex.Matches(first, "image " + Menu + "curSkinHeadImage: (\\S+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.NotEqual("1021", heads[heads.Length - 2]);
            Assert.Equal("1021", heads[heads.Length - 1]);

            string second = run.Play("wait 5", "images", "tap " + Menu + "endlessBtn", "wait 2", "show", "images");
            Assert.Contains("image " + Menu + "curSkinHeadImage: 1021", second);
            Assert.Equal("1009", PlayerChartImage(second));
        }
    }

    [Fact]
    public void CarouselVideoUnlockSelectsTheNewSuitAlsoAfterTheDefaultWasChosenAgain()
    {
        using (GameRun run = new GameRun())
        {
            // Suit 21 (cell 25) by video, the default chosen again, then suit 22 (now cell 26,
            // head 1004) by video: the new suit is the one worn, not suit 21.
            string screen = run.Play(Then(Start, new[] {
                "tap " + Menu + "TaskBtn", "wait 1", Drag + "-" + (25 * 350), "wait 1", "tap " + Carousel + "videoBtn", "wait 1",
                Drag + Cell, "wait 1", "tap " + Carousel + "selectBtn", "wait 0.5",
                Drag + "-" + (26 * 350), "wait 1", "tap " + Carousel + "videoBtn", "wait 1",
                "tap " + Carousel + "closeBtn", "images" }));
            Assert.DoesNotContain("error:", screen);
            Assert.Equal("1004", Regex.Matches(screen, "image " + Menu + "curSkinHeadImage: (\\S+)").Last().Groups[1].Value);
        }
    }

    [Fact]
    public void ThreeRevivesAdvanceTheReviveTasksAndUnlockTheirSuitWithAnInMatchHint()
    {
        // The server's revive threshold at 0% of the map, so that the starting land may be revived.
        using (GameRun run = new GameRun(configPath: GameRun.Config(("holdSize", 0))))
        {
            string match = run.Play(Then(Start, new[] { "tap " + Menu + "endlessBtn", "wait 2" }, DieAndRevive()));
            Assert.Contains("reviveTimes = 3", match);
            Assert.Contains("unlock skin taskid = 5", match);
            // Task 5's suit (head 1005) floats up in the match.
            Assert.Contains("image Canvas/MyinfoUICtrl/parentTrans/skinunlockhint(Clone)/item/head: 1005", match);

            // Next launch, the carousel: default, suit 5, then the locked tasks 1-4, 6-12...;
            // task 12 (ten revives) stands at 3 of 10.
            string carousel = run.Play("wait 5", "tap " + Menu + "TaskBtn", "wait 1", Drag + "-" + (12 * 350), "wait 1", "show");
            Assert.Contains("text " + Carousel + "progressPanel/progressText: 30%", carousel);
            Assert.DoesNotContain("button " + Carousel + "selectBtn", carousel);
        }
    }

    [Fact]
    public void ATaskUnlockedInTheMatchAfterTheCarouselRestedOnALockedCellStillUnlocks()
    {
        // Two revives already counted, so the next one unlocks task 5 (head 1005).
        using (GameRun run = new GameRun(configPath: GameRun.Config(("holdSize", 0))))
        {
            File.WriteAllText(Path.Combine(run.SaveFolder, "PlayerPrefs.json"), "{ \"AllReviveTimes\": 2 }");
            string match = run.Play(Then(Start, new[] {
                "tap " + Menu + "TaskBtn", "wait 1", Drag + "-" + (12 * 350), "wait 1", "tap " + Carousel + "closeBtn",
                "tap " + Menu + "endlessBtn", "wait 2" },
                Enumerable.Range(0, 20).SelectMany(i => new[] { "joy 0", "wait 1", "tap Canvas/ReviveUICtrl/ReviveBtn", "images" }).ToArray()));
            Assert.Contains("unlock skin taskid = 5", match);
            Assert.DoesNotContain("Exception", match);
            Assert.Contains("image Canvas/MyinfoUICtrl/parentTrans/skinunlockhint(Clone)/item/head: 1005", match);
        }
    }

    [Fact]
    public void FeaturedSkinVideoUnlocksItSelectsItAndStartsAMatch()
    {
        using (GameRun run = new GameRun())
        {
            string first = run.Play(Then(Start, new[] { "tap " + Menu + "skinDemoBtn", "wait 2", "show" }));
            Assert.Matches("taskid = (77|78|79|80|81)\n", first);
            Assert.Contains("text Canvas/ChartCtrl/", first);
            Assert.DoesNotContain("button " + Menu + "endlessBtn", first);
            // The featured suits are the animated ones; the next launch still wears it.
            string second = run.Play("wait 5", "images");
            Assert.Matches("image " + Menu + "curSkinHeadImage: vipHead[5-9]", second);
        }
    }

    // Back at the menu after each match, a new featured skin is rolled: only its animation plays,
    // each of its frames held for three frames.
    [Fact]
    public void BackAtTheMenuOnlyTheNewFeaturedSkinIsAnimated()
    {
        using (GameRun run = new GameRun())
        {
            string[] game = { "tap " + Menu + "endlessBtn", "wait 1", "joy 0", "wait 30", "tap Canvas/GameOverUICtrl/RestartBtn", "wait 1", "tap Canvas/RemoveInterUICtrl/closeBtn", "wait 2" };
            string[] frames = Enumerable.Range(0, 12).SelectMany(i => new[] { "images", "wait 0.0167" }).ToArray();
            string screen = run.Play(Then(Start, game, game, frames));
            string[] sprites = Regex.Matches(screen, "image " + Menu + "videoHead: (\\S+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(12, sprites.Length);
            Assert.Single(sprites.Select(s => s.Substring(0, s.IndexOf('['))).Distinct());
            Assert.True(sprites.Distinct().Count() <= 5, string.Join(" ", sprites));
        }
    }

    [Fact]
    public void BackAtTheMenuEachNewUnlockIsShownInTurn()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(Then(Start, new[] {
                "tap " + Menu + "TaskBtn", "wait 1",
                Drag + "-" + (25 * 350), "wait 1", "tap " + Carousel + "videoBtn", "wait 1",
                Drag + "-" + (25 * 350), "wait 1", "tap " + Carousel + "videoBtn", "wait 1",
                "tap " + Carousel + "closeBtn", "tap " + Menu + "endlessBtn", "wait 2", "joy 0", "wait 40",
                "tap Canvas/GameOverUICtrl/RestartBtn", "wait 3", "images",
                "tap Canvas/SkinUnlockUICtrl/okBtn", "wait 1", "images",
                "tap Canvas/SkinUnlockUICtrl/okBtn", "wait 1", "show" }));
            // Video suits 25 and 26: suit 21 (head 1021), then suit 22 (head 1004).
            string[] heads = Regex.Matches(screen, "image Canvas/SkinUnlockUICtrl/skinItem/head: (\\S+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "1021", "1004" }, heads);
            Assert.DoesNotContain("button Canvas/SkinUnlockUICtrl/okBtn", screen.Substring(screen.LastIndexOf("head: 1004")));
        }
    }

    // The slot of the area skin whose image is the given id (owned skins are listed first, so a
    // bought skin moves up the list).
    static string AreaSlot(string screen, string id)
    {
        return Regex.Matches(screen, "image " + Regex.Escape(AreaSkins) + "(\\[\\d+\\])/skinImage: " + id + "\n").Last().Groups[1].Value;
    }

    [Fact]
    public void ShopSellsAreaSkinsForCoinsOnlyWhenTheyAreEnoughAndCyclesTheTrailColour()
    {
        using (GameRun run = new GameRun())
        {
            string[] openArea = { "tap " + Menu + "ShopUICtrl.OpenBtn", "wait 1", "tap Canvas/ShopUICtrl/AreaToggle", "wait 0.5" };
            string first = run.Play(Then(Start, openArea, new[] {
                // No coins: refused.
                "images", "tap " + AreaSkins + "[5]/priceBtn", "wait 0.5", "show",
                "tap Canvas/ShopUICtrl/CloseBtn",
                // Two coin-shop videos give 200 coins, the price.
                "tap " + Menu + "CoinShopUICtrl.OpenBtn", "wait 1",
                "tap Canvas/CoinShopUICtrl/video/CoinBtn", "wait 1", "tap Canvas/CoinShopUICtrl/video/CoinBtn", "wait 1",
                "tap Canvas/CoinShopUICtrl/CloseBtn",
                "tap " + Menu + "ShopUICtrl.OpenBtn", "wait 1", "show",
                "tap " + AreaSkins + "[5]/priceBtn", "wait 0.5", "show", "images",
                "tap Canvas/ShopUICtrl/PathClolorBtn", "images",
                "tap Canvas/ShopUICtrl/PathToggle", "wait 0.5", "show" }));
            string bought = Regex.Match(first, "image " + Regex.Escape(AreaSkins) + "\\[5\\]/skinImage: (\\d+)").Groups[1].Value;
            Assert.Single(Regex.Matches(first, "金币不够"));
            string[] coins = Regex.Matches(first, "ShopUICtrl/coinText: (\\d+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "0", "200", "0", "0" }, coins);
            Assert.Contains(AreaSkins + AreaSlot(first, bought) + "/priceText: Use\n", first);
            string[] colours = Regex.Matches(first, "image Canvas/ShopUICtrl/PathImage: (\\d+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(int.Parse(colours[colours.Length - 2]) + 1, int.Parse(colours[colours.Length - 1]));
            Assert.Contains("text Canvas/ShopUICtrl/PathCG/PathSkinUICtrl/pathSkins[0]/priceText: 200", first);

            // Next launch it is still owned, and "Use" puts it in use.
            string second = run.Play(Then(new[] { "wait 5" }, openArea, new[] { "images" }));
            string slot = AreaSlot(second, bought);
            string third = run.Play(Then(new[] { "wait 5" }, openArea, new[] { "tap " + AreaSkins + slot + "/priceBtn", "wait 0.5", "show" }));
            Assert.Contains(AreaSkins + slot + "/priceText: In use\n", third);
        }
    }
}
