/*
 * Wraps one MoPub interstitial ad unit on Android. Init subscribes handlers to the static
 * MoPubManager interstitial events and, when HwAdsCtrl.AutoLoadAd is set, makes the first request.
 * Those events are shared by every ad unit, so each handler ignores callbacks whose unit id
 * differs from adUnitid. IsLoaded goes false on each request and true on a matching load event.
 * After Show, the dismiss event runs Complete, which reloads or waits for the network and reports
 * once through OnComplete; Destroy unsubscribes and clears all callbacks.
 */
using UnityEngine;
using MoPubInternal.ThirdParty.MiniJSON;
using System;

public class HwInterstitialAd : MonoBehaviour
{
    public bool IsLoaded { get; private set; }
    /// <summary>
    /// Receives true when a shown ad is dismissed, and false on expiry or load failure. Complete
    /// clears it after one call, so it must be attached again before each Show.
    /// </summary>
    public Action<bool> OnComplete;
    public Action OnAdClicked;
    public Action OnAdLoaded;
    public Action OnAdFailed;
    private string[] _interstitialAdUnits = new string[1];

    public string adUnitid;


    private string TAG = "Interstitial";//在日志LOG中的标签
    /// <summary>
    /// adUnitid must be set before this runs, because the request and every event filter compare
    /// against it.
    /// </summary>
    public void Init()
    {
        _interstitialAdUnits[0] = adUnitid;
        Debug.Log(TAG + "is loading");
        RegisterEvents();
        if (HwAdsCtrl.AutoLoadAd)
        {
            RequestInterAd();
        }
    }

    /// <summary>
    /// 请求广告
    /// </summary>
    protected void RequestInterAd()
    {
        // Cleared before the request, so a true left over from an earlier ad is never reported
        // while the new one is loading.
        IsLoaded = false;
        Debug.Log(TAG + "request inter ad :" + adUnitid);
        MoPubAndroid.RequestInterstitialAd(adUnitid);
    }
    /// <summary>
    /// 展示广告
    /// </summary>
    public void Show()
    {
        AdMgr.Instance.setLastShowAdTime();
        Debug.Log(TAG + "show ad");
        MoPubAndroid.ShowInterstitialAd(adUnitid);
    }
    /// <summary>
    /// Polls reachability every 5 seconds through Unity's Invoke by method name, so renaming the
    /// method stops the loop. The request goes out on the first check that finds a network.
    /// </summary>
    private void WhetherNetworkIsConnect()
    {
        //如果网络不可用则稍后重新尝试
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Network is not available, waiting 5 second before reloading inter ad...");
            Invoke("WhetherNetworkIsConnect", 5);
            return;
        }
        RequestInterAd();
    }

    /// <summary>
    /// 播放完毕
    /// </summary>
    private void Complete(bool ret)
    {
        // Without auto-load, the unit stays unloaded until RequestInterAd runs again, because only
        // a load event sets IsLoaded to true.
        if (HwAdsCtrl.AutoLoadAd)
        {
            //如果网络不可用则稍后重新尝试
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // Cleared here by hand because the polling path does not reach RequestInterAd
                // until the network returns.
                IsLoaded = false;
                WhetherNetworkIsConnect();
            }
            else
            {
                RequestInterAd();
            }
        }
        else
        {
            IsLoaded = false;
        }

        if (OnComplete != null)
        {
            OnComplete(ret);
        }
        // Nulled after the call, so a later expiry or failure cannot report to this caller.
        OnComplete = null;
    }
    /// <summary>
    /// 销毁广告
    /// </summary>
    public void Destroy()
    {
        Debug.Log(TAG + "destroy ad unit");
        UnregisterEvents();

        OnComplete = null;
        OnAdClicked = null;
        OnAdFailed = null;
        OnAdLoaded = null;
    }

    /// <summary>
    /// 注册插屏广告事件
    /// </summary>
    private void RegisterEvents()
    {
        //插屏广告加载成功
        MoPubManager.OnInterstitialLoadedEvent += OnMoPubLoadedEvent;
        //点击广告
        MoPubManager.OnInterstitialClickedEvent += OnMoPubClickedEvent;
        //关闭广告
        MoPubManager.OnInterstitialDismissedEvent += OnMoPubClosedEvent;
        //过期
        MoPubManager.OnInterstitialExpiredEvent += OnMoPubExpiredEvent;

        //加载失败
        MoPubManager.OnInterstitialFailedEvent += OnMoPubFailedEvent;
    }

    /// <summary>
    /// 注销插屏广告事件
    /// </summary>
    private void UnregisterEvents()
    {
        //插屏广告加载成功
        MoPubManager.OnInterstitialLoadedEvent -= OnMoPubLoadedEvent;
        //点击广告
        MoPubManager.OnInterstitialClickedEvent -= OnMoPubClickedEvent;
        //关闭广告
        MoPubManager.OnInterstitialDismissedEvent -= OnMoPubClosedEvent;
        //过期
        MoPubManager.OnInterstitialExpiredEvent -= OnMoPubExpiredEvent;

        //加载失败
        MoPubManager.OnInterstitialFailedEvent -= OnMoPubFailedEvent;
    }

    private void OnMoPubLoadedEvent(string adUnit)
    {
        // For example, a load event for a different unit id returns here and leaves IsLoaded
        // unchanged.
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log(TAG + "ad loaded:" + adUnit);
        IsLoaded = true;

        if (OnAdLoaded != null)
        {
            OnAdLoaded();
        }
    }
    /// <summary>
    /// 点击广告
    /// </summary>
    private void OnMoPubClickedEvent(string adUnit)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log(TAG + " ad clicked");
        if (OnAdClicked != null)
        {
            OnAdClicked();
        }
    }

    private void OnMoPubClosedEvent(string adUnit)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log(TAG + "ad show success");
        AdMgr.Instance.setLastShowAdTime();
        Complete(true);
    }

    private void OnMoPubExpiredEvent(string adUnit)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log(TAG + "ad load expired.Reloading...");
        if (HwAdsCtrl.AutoLoadAd)
        {
            RequestInterAd();
        }
        // OnComplete is not cleared here, so a callback that is still attached also receives a
        // later dismissal or failure result.
        if (OnComplete != null)
        {
            OnComplete(false);
        }
    }

    private void OnMoPubFailedEvent(string adUnit, string errorMsg)
    {
        if (adUnit != adUnitid)
        {
            return;
        }
        Debug.Log(TAG + "ad failed to load" + errorMsg);

        //加载失败重新加载广告
        if (HwAdsCtrl.AutoLoadAd)
        {
            // Offline, one request is scheduled after 1 second through Invoke by name. If that
            // request fails too, this handler runs again and schedules the next one.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log(TAG + "network is not available, wating 1 second before reloading another inter...");
                base.Invoke("RequestInterAd", 1);
            }
            else
            {
                RequestInterAd();
            }
        }

        if (OnAdFailed != null)
        {
            OnAdFailed();
        }
        if (OnComplete != null)
        {
            OnComplete(false);
        }
    }
}
