/*
 * Holds the single banner, interstitial and rewarded-video ad objects for the game behind static
 * methods. SetAdUnit routes an ad unit id by type to an update method that destroys the current ad
 * of that type and creates a new one, unless the id is empty. The show and availability methods do
 * nothing, or report false, while a slot is empty. Callbacks are attached to the ad objects'
 * events right before Show is called.
 */
using System;
using UnityEngine;

internal static class HwAdsCtrl
{

    private static HwBannerAd _bannerAd;
    private static HwInterstitialAd _interstitialAd;
    private static HwRewardedVideoAd _rewardedVideoAd;
    private static InterstitialAdDisplayConditions _interstitialAdDisplayConditions;
    public static bool AutoLoadAd = true;

    public static void SetAdUnit(HwConstClass.AdUnitType adUnitType, string adUnit)
    {
        switch (adUnitType)
        {
            case HwConstClass.AdUnitType.Banner:
                UpdateBannerAdUnit(adUnit);
                break;
            case HwConstClass.AdUnitType.Interstitial:
                UpdateInterstitialAdUnit(adUnit);
                break;
            // Any type other than Banner or Interstitial, which means RewardedVideo, takes this
            // path.
            default:
                Debug.Log("update rewarded video id");
                UpdateRewardedVideoAdUnit(adUnit);
                break;
        }
    }

    public static void SetInterstitialAdsDisplayConditions(int delayInSecondsBeforeFirstInterstitialAd, int delayInSecondsBetweenInterstitialAds, int maxGamesBetweenInterstitialAds)
    {
        _interstitialAdDisplayConditions = new InterstitialAdDisplayConditions(delayInSecondsBeforeFirstInterstitialAd, delayInSecondsBetweenInterstitialAds, maxGamesBetweenInterstitialAds);
    }

    public static void ShowBanner(Action onBannerDisplayed)
    {
        if (_bannerAd != null)
        {
            if (onBannerDisplayed != null)
            {
                // Handlers are added rather than replaced, so each call with a callback adds a
                // subscriber; HwBannerAd clears OnAdShown after a load.
                _bannerAd.OnAdShown += onBannerDisplayed;
            }
            _bannerAd.Show();
        }
    }

    public static void HideBanner()
    {
        if (_bannerAd != null)
        {
            _bannerAd.Hide();
        }
    }

    internal static bool IsInterstitialAvailable()
    {
        return _interstitialAd != null && _interstitialAd.IsLoaded;
    }

    public static void ShowInterstitial(Action<bool> onComplete)
    {
        if (_interstitialAd != null && _interstitialAd.IsLoaded)
        {
            if (onComplete != null)
            {
                // Handlers passed on repeated calls pile up on OnComplete, because nothing removes
                // them here.
                _interstitialAd.OnComplete += onComplete;
            }
            _interstitialAd.Show();
        }
        else
        {
            Debug.Log("interstitial not loaded");
        }
    }

    public static bool IsRewardedVideoAvailable()
    {
        return _rewardedVideoAd != null && _rewardedVideoAd.IsRewardLoaded();
    }

    public static void ShowRewardedVideo(Action<bool> onComplete)
    {
        if (_rewardedVideoAd != null && _rewardedVideoAd.IsRewardLoaded())
        {
            if (onComplete != null)
            {
                _rewardedVideoAd.OnComplete += onComplete;
            }
            _rewardedVideoAd.Show();
        }
    }

    /// <summary>
    /// The conditions object is created only by SetInterstitialAdsDisplayConditions, so that call
    /// must come first.
    /// </summary>
    public static void OnGamePlayed()
    {
        _interstitialAdDisplayConditions.GamePlayed();
    }

    private static void UpdateBannerAdUnit(string adUnit)
    {
        if (_bannerAd != null)
        {
            _bannerAd.Destroy();
            _bannerAd = null;
        }
        // An empty id leaves the slot null, which turns ShowBanner and HideBanner into no-ops.
        if (string.IsNullOrEmpty(adUnit))
        {
            Debug.Log("banner ad unit is empty,no banner will be request");
        }
        else
        {
            _bannerAd = new HwBannerAd(adUnit);
        }
    }

    private static void UpdateInterstitialAdUnit(string adUnit)
    {
        if (_interstitialAd != null)
        {
            _interstitialAd.Destroy();
            _interstitialAd = null;
        }
        if (string.IsNullOrEmpty(adUnit))
        {
            Debug.Log("inter ad unit is empty, no inter ad will be request");
        }
        else
        {
            // Unlike the banner, interstitial and rewarded ads are scene components: the first one
            // found in the scene is reused, given the unit id and initialised, so one must exist
            // in the scene.
            _interstitialAd = UnityEngine.Object.FindObjectOfType<HwInterstitialAd>();
            _interstitialAd.adUnitid = adUnit;
            _interstitialAd.Init();
        }
    }

    private static void UpdateRewardedVideoAdUnit(string adUnit)
    {
        if (_rewardedVideoAd != null)
        {
            _rewardedVideoAd.Destroy();
            _rewardedVideoAd = null;
        }
        if (string.IsNullOrEmpty(adUnit))
        {
            Debug.Log("reward ad unit is empty, no inter ad will be request");
        }
        else
        {
            _rewardedVideoAd = UnityEngine.Object.FindObjectOfType<HwRewardedVideoAd>();
            _rewardedVideoAd.adUnitid = adUnit;
            _rewardedVideoAd.Init();
        }
    }
}
