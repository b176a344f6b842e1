// Stand-in for the MoPub ads SDK (global MoPubBase, MoPubAndroid, MoPubManager): there is no ad
// network. Every request loads its ad on the next frame, a shown interstitial is dismissed on the
// next frame, and a shown rewarded video is shown, grants its reward and closes on the next frame,
// each through the MoPubManager events the game listens to. Each shown ad prints one line.
// GAME_NO_FILL=1: the first request of each interstitial and rewarded video unit finds no ad and
// fails on the next frame instead.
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
    private static readonly HashSet<string> unfilledAdUnits = new HashSet<string>();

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
        if (NoFill(adUnitId))
        {
            MoPubManager.NextFrame(() => MoPubManager.OnInterstitialFailedEvent?.Invoke(adUnitId, "No ads found."));
            return;
        }
        MoPubManager.NextFrame(() => MoPubManager.OnInterstitialLoadedEvent?.Invoke(adUnitId));
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        Debug.Log("[ads stand-in] interstitial shown: " + adUnitId);
        MoPubManager.NextFrame(() => MoPubManager.OnInterstitialDismissedEvent?.Invoke(adUnitId));
    }

    public static void RequestRewardedVideo(string adUnitId)
    {
        if (NoFill(adUnitId))
        {
            MoPubManager.NextFrame(() => MoPubManager.OnRewardedVideoFailedEvent?.Invoke(adUnitId, "No ads found."));
            return;
        }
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

    static bool NoFill(string adUnitId)
    {
        return Environment.GetEnvironmentVariable("GAME_NO_FILL") == "1" && unfilledAdUnits.Add(adUnitId);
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
