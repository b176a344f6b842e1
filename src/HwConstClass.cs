/// <summary>
/// Holds AdUnitType, which HwAdsCtrl.SetAdUnit uses to choose an ad slot.
/// </summary>
public class HwConstClass
{
    public enum AdUnitType
    {
        Banner,
        Interstitial,
        RewardedVideo
    }
}
