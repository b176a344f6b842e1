// Stand-in for the ads helper InterstitialAdDisplayConditions (the interstitial pacing rules that
// HwAdsCtrl can set): holds the three limits and counts the games played; nothing in the game
// reads them back.
public class InterstitialAdDisplayConditions
{
    private readonly int delayInSecondsBeforeFirstInterstitialAd;
    private readonly int delayInSecondsBetweenInterstitialAds;
    private readonly int maxGamesBetweenInterstitialAds;
    private int gamesPlayed;

    public InterstitialAdDisplayConditions(int delayInSecondsBeforeFirstInterstitialAd, int delayInSecondsBetweenInterstitialAds, int maxGamesBetweenInterstitialAds)
    {
        this.delayInSecondsBeforeFirstInterstitialAd = delayInSecondsBeforeFirstInterstitialAd;
        this.delayInSecondsBetweenInterstitialAds = delayInSecondsBetweenInterstitialAds;
        this.maxGamesBetweenInterstitialAds = maxGamesBetweenInterstitialAds;
    }

    public void GamePlayed()
    {
        gamesPlayed++;
    }
}
