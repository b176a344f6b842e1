// Stand-in for the MoPub ads SDK (global MoPubBase, MoPubAndroid, MoPubManager): there is no ad
// network. Every request loads its ad on the next frame, a shown interstitial is dismissed on the
// next frame, and a shown rewarded video is shown, grants its reward and closes on the next frame,
// each through the MoPubManager events the game listens to. Each shown ad prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubBase
{
    public enum AdPosition
    {
        BottomCenter
    }
}

public class MoPubAndroid : MoPubBase
{
    private static readonly HashSet<string> loadedRewardedVideos = new HashSet<string>();

    public static void InitializeSdk(string anyAdUnitId)
    {
    }

    public static void LoadBannerPluginsForAdUnits(string[] bannerAdUnitIds)
    {
    }

    public static void LoadInterstitialPluginsForAdUnits(string[] interstitialAdUnitIds)
    {
    }

    public static void LoadRewardedVideoPluginsForAdUnits(string[] rewardedVideoAdUnitIds)
    {
    }

    public static void CreateBanner(string adUnitId, AdPosition position)
    {
        MoPubManager.NextFrame(() => MoPubManager.OnAdLoadedEvent?.Invoke(adUnitId, 50f));
    }

    public static void ShowBanner(string adUnitId, bool shouldShow)
    {
        if (shouldShow)
        {
            Debug.Log("[ads stand-in] banner shown: " + adUnitId);
        }
    }

    public static void DestroyBanner(string adUnitId)
    {
    }

    public static void RequestInterstitialAd(string adUnitId)
    {
        MoPubManager.NextFrame(() => MoPubManager.OnInterstitialLoadedEvent?.Invoke(adUnitId));
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        Debug.Log("[ads stand-in] interstitial shown: " + adUnitId);
        MoPubManager.NextFrame(() => MoPubManager.OnInterstitialDismissedEvent?.Invoke(adUnitId));
    }

    public static void RequestRewardedVideo(string adUnitId)
    {
        MoPubManager.NextFrame(() =>
        {
            loadedRewardedVideos.Add(adUnitId);
            MoPubManager.OnRewardedVideoLoadedEvent?.Invoke(adUnitId);
        });
    }

    public static bool HasRewardedVideo(string adUnitId)
    {
        return loadedRewardedVideos.Contains(adUnitId);
    }

    public static void ShowRewardedVideo(string adUnitId)
    {
        loadedRewardedVideos.Remove(adUnitId);
        Debug.Log("[ads stand-in] rewarded video shown: " + adUnitId);
        MoPubManager.NextFrame(() =>
        {
            MoPubManager.OnRewardedVideoShownEvent?.Invoke(adUnitId);
            MoPubManager.OnRewardedVideoReceivedRewardEvent?.Invoke(adUnitId, "reward", 1f);
            MoPubManager.OnRewardedVideoClosedEvent?.Invoke(adUnitId);
        });
    }
}

public class MoPubManager
{
    public static Action<string, float> OnAdLoadedEvent;
    public static Action<string, string> OnAdFailedEvent;
    public static Action<string> OnAdClickedEvent;

    public static Action<string> OnInterstitialLoadedEvent;
    public static Action<string, string> OnInterstitialFailedEvent;
    public static Action<string> OnInterstitialDismissedEvent;
    public static Action<string> OnInterstitialExpiredEvent;
    public static Action<string> OnInterstitialClickedEvent;

    public static Action<string> OnRewardedVideoLoadedEvent;
    public static Action<string, string> OnRewardedVideoFailedEvent;
    public static Action<string> OnRewardedVideoExpiredEvent;
    public static Action<string> OnRewardedVideoShownEvent;
    public static Action<string> OnRewardedVideoClickedEvent;
    public static Action<string, string> OnRewardedVideoFailedToPlayEvent;
    public static Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static Action<string> OnRewardedVideoClosedEvent;
    public static Action<string> OnRewardedVideoLeavingApplicationEvent;

    private static List<Action> nextFrame = new List<Action>();

    static MoPubManager()
    {
        Engine.FrameTick += RunNextFrame;
    }

    // What the SDK would report later: run on the next frame, in the order asked.
    internal static void NextFrame(Action callback)
    {
        nextFrame.Add(callback);
    }

    private static void RunNextFrame()
    {
        List<Action> callbacks = nextFrame;
        nextFrame = new List<Action>();
        foreach (Action callback in callbacks)
        {
            callback();
        }
    }
}
