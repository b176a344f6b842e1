/*
 * Wraps one MoPub rewarded-video ad unit on Android. Init subscribes nine handlers to the static
 * MoPubManager rewarded events and, when HwAdsCtrl.AutoLoadAd is set, starts a load. isLoaded and
 * the flag passed to IAP_Ad through RewardStatusChange both track readiness. Both turn false on
 * each load request and on Show, and turn true only on a load event for this unit. A reward, a
 * close or a failed play ends in Complete, which reloads or waits for the network and reports the
 * outcome to OnComplete once. Destroy unsubscribes and clears the callbacks.
 */
using UnityEngine;
using System;

public class HwRewardedVideoAd : MonoBehaviour
{
    /// <summary>
    /// Receives true only when a reward event arrives first, and false on a close without a reward
    /// or on a failed play. It is nulled after its first call.
    /// </summary>
    public Action<bool> OnComplete;
    public Action OnAdLoaded;
    public Action OnAdFailed;
    private static bool rewardedVideoInit = false;
    public string adUnitid;
    private string[] _rewardedVideoAdUnits = new string[1];
    protected bool isLoaded = false;

    /*创建视频广告对象，播放前要先验证广告是否加载，播放后要再加载一个*/
    public void Init()
    {
        // adUnitid must be assigned first. LoadRewardedVideo requests the id stored in this slot,
        // while Show, IsRewardLoaded and the event filters use adUnitid directly.
        _rewardedVideoAdUnits[0] = adUnitid;
        Debug.Log("Creating an rewarded video for ad unit:" + adUnitid);
        RegisterEvents();
        if (HwAdsCtrl.AutoLoadAd)
        {
            LoadRewardedVideo();
        }
    }
    /*加载视频广告*/
    protected void LoadRewardedVideo()
    {
        Debug.Log("load rewarded video for ad unit:" + adUnitid);
        // Readiness is withdrawn before the request, so the playable flag never advertises a video
        // that is still loading.
        isLoaded = false;
        RewardStatusChange(false);
        MoPubAndroid.RequestRewardedVideo(_rewardedVideoAdUnits[0]);
    }
    /*播放视频广告*/
    public void Show()
    {
        AdMgr.Instance.setLastShowAdTime();
        Debug.Log("display rewarded video");
        MoPubAndroid.ShowRewardedVideo(adUnitid);
        // Readiness is cleared straight after the play call rather than on close, so the playable
        // flag is already false while the video is on screen.
        isLoaded = false;
        RewardStatusChange(false);
    }
    private void Complete(bool complete)
    {
        if (HwAdsCtrl.AutoLoadAd)     //是否自动加载视频广告
        {
            //如果网络不可用则稍后重新尝试
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Network is not available, waiting 1 second before reloading rewarded ad...");
                WhetherNetworkIsConnect();
            }
            else
            {
                LoadRewardedVideo();
            }
        }
        else
        {
            isLoaded = false;
            RewardStatusChange(false);
        }
        // When a reward is followed by a close, the reward's call delivers true and nulls the
        // callback. The close's later Complete(false) then reaches nobody, though it still runs
        // the reload branch.
        if (OnComplete != null)
        {
            OnComplete(complete);
        }
        OnComplete = null;
    }
    /*查询广告是否有数据*/
    public bool IsRewardLoaded()
    {
        try
        {
            // The SDK's answer is used first; isLoaded is returned only when that call throws.
            return MoPubAndroid.HasRewardedVideo(adUnitid);
        }
        catch
        {
            return isLoaded;
        }
    }
    /*资源释放*/
    public void Destroy()
    {
        Debug.Log("destroy rewarded video for ad unit " + adUnitid);
        UnregisterEvents();
        OnComplete = null;
        OnAdLoaded = null;
        OnAdFailed = null;
    }

    /*注册回调事件*/
    private void RegisterEvents()
    {
        // Attach to Rewarded Video Events
        MoPubManager.OnRewardedVideoLoadedEvent += OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
        MoPubManager.OnRewardedVideoExpiredEvent += OnRewardedVideoExpiredEvent;
        MoPubManager.OnRewardedVideoShownEvent += OnRewardedVideoShownEvent;
        MoPubManager.OnRewardedVideoClickedEvent += OnRewardedVideoClickedEvent;
        MoPubManager.OnRewardedVideoFailedToPlayEvent += OnRewardedVideoFailedToPlayEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoClosedEvent += OnRewardedVideoClosedEvent;
        MoPubManager.OnRewardedVideoLeavingApplicationEvent += OnRewardedVideoLeavingApplicationEvent;
    }
    /*解除注册*/
    private void UnregisterEvents()
    {
        // Remove Rewarded Video Events
        MoPubManager.OnRewardedVideoLoadedEvent -= OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoFailedEvent -= OnRewardedVideoFailedEvent;
        MoPubManager.OnRewardedVideoExpiredEvent -= OnRewardedVideoExpiredEvent;
        MoPubManager.OnRewardedVideoShownEvent -= OnRewardedVideoShownEvent;
        MoPubManager.OnRewardedVideoClickedEvent -= OnRewardedVideoClickedEvent;
        MoPubManager.OnRewardedVideoFailedToPlayEvent -= OnRewardedVideoFailedToPlayEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent -= OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoClosedEvent -= OnRewardedVideoClosedEvent;
        MoPubManager.OnRewardedVideoLeavingApplicationEvent -= OnRewardedVideoLeavingApplicationEvent;
    }

    private void OnRewardedVideoLoadedEvent(string adUnit)
    {
        // This log runs before the unit filter, so loads for other units appear here too.
        Debug.Log("Rewarded video ad loaded:" + adUnit);
        if (adUnit != adUnitid)
        {
            return;
        }

        isLoaded = true;
        if (OnAdLoaded != null)
        {
            OnAdLoaded();
        }
        // Listeners are told through OnAdLoaded before the playable flag is raised.
        RewardStatusChange(true);
    }
    private void WhetherNetworkIsConnect()
    {
        //如果网络不可用则稍后重新尝试
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Network is not available, waiting 5 second before reloading reward ad...");
            // Retries every 5 seconds through Invoke by method name, so renaming this method
            // breaks the loop. LoadRewardedVideo runs on the first check that finds a network.
            Invoke("WhetherNetworkIsConnect", 5);
            return;
        }
        LoadRewardedVideo();
    }
    private void OnRewardedVideoFailedEvent(string adUnit, string errorMsg)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log("rewarded video ad for ad unit " + adUnitid + " failed to load");

        if (HwAdsCtrl.AutoLoadAd)
        {
            // Offline, the reload waits in the 5-second polling loop; online, it starts at once.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                WhetherNetworkIsConnect();
            }
            else
            {
                LoadRewardedVideo();
            }
        }
        if (OnAdFailed != null)
        {
            OnAdFailed();
        }
        // LoadRewardedVideo has already cleared the flag, so this line keeps it false until the
        // next load event.
        RewardStatusChange(false);
    }

    private void OnRewardedVideoExpiredEvent(string adUnit)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log("Rewarded video expired for ad unit " + adUnit);

        if (HwAdsCtrl.AutoLoadAd)
        {
            LoadRewardedVideo();
        }
        // Without auto-load, the unit stays empty after expiry until something calls
        // LoadRewardedVideo again.
        isLoaded = false;
        RewardStatusChange(false);

    }

    /// <summary>
    /// Shown, clicked and leaving-application events are only logged. None of them changes
    /// readiness or reaches a callback.
    /// </summary>
    private void OnRewardedVideoShownEvent(string adUnit)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log("Rewarded OnRewardedVideoShownEvent: " + adUnit);
    }

    private void OnRewardedVideoClickedEvent(string adUnit)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log("Rewarded OnRewardedVideoClickedEvent: " + adUnit);
    }

    private void OnRewardedVideoFailedToPlayEvent(string adUnit, string error)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log("rewarded video failed to play,errormsg " + error);
        // A failed play counts as no reward, and Complete also starts the next load.
        Complete(false);
    }

    private void OnRewardedVideoReceivedRewardEvent(string adUnit, string label, float amount)
    {
        // This log runs before the unit filter, so it also records rewards for other units.
        // Matching units log the same line a second time below.
        Debug.Log("Rewarded OnRewardedVideoReceivedRewardEvent for ad unit id " + adUnit + " currency:" + label + " amount:" + amount);
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log("Rewarded OnRewardedVideoReceivedRewardEvent for ad unit id " + adUnit + " currency:" + label + " amount:" + amount);
        // Only this reward event delivers true. The close that follows finds OnComplete already
        // cleared.
        Complete(true);
    }

    private void OnRewardedVideoClosedEvent(string adUnit)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log("Rewarded OnRewardedVideoClosedEvent: " + adUnit);
        // The show time is stamped here on close as well as in Show.
        AdMgr.Instance.setLastShowAdTime();
        Complete(false);
    }

    private void OnRewardedVideoLeavingApplicationEvent(string adUnit)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log("Rewarded OnRewardedVideoLeavingApplicationEvent: " + adUnit);
    }

    private void RewardStatusChange(bool isShow)
    {
        // Every readiness change in this class passes through here. IAP_Ad receives true only from
        // a load event for this unit, and false on each request, show, load failure and expiry.
        IAP_Ad.SetIsVideoADPlayable(isShow);
    }
}
