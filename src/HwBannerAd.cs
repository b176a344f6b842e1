/*
 * Wraps one MoPub banner on Android, placed at the bottom centre and identified by its ad unit id.
 * The constructor requests the banner and subscribes to the static MoPubManager events. Each
 * handler ignores events for other ad units and passes matching ones to this instance's Action
 * callbacks. Destroy hides the banner, unsubscribes and clears all three callbacks.
 */
using System;
using UnityEngine;

public class HwBannerAd
{
    public Action OnAdShown;
    public Action OnAdClicked;
    public Action OnAdFailed;

    protected string adUnitid;

    private string TAG = "Banner";

    public HwBannerAd(string adUnit)
    {
        adUnitid = adUnit;
        Debug.Log(TAG + "banner is loading");
        MoPubAndroid.CreateBanner(adUnitid, MoPubBase.AdPosition.BottomCenter);
        RegisterEvents();
    }

    public void Show()
    {
        Debug.Log(TAG + "Showing banner for ad unit " + adUnitid);
        // The banner is created again before showing, because Hide destroys it and a later Show
        // needs a fresh banner.
        MoPubAndroid.CreateBanner(adUnitid, MoPubBase.AdPosition.BottomCenter);
        MoPubAndroid.ShowBanner(adUnitid, true);
    }

    public void Hide()
    {
        Debug.Log(TAG + "Hiding banner for ad unit " + adUnitid);
        MoPubAndroid.ShowBanner(adUnitid, false);
        MoPubAndroid.DestroyBanner(adUnitid);
    }

    public void Destroy()
    {
        Hide();
        Debug.Log(TAG + "destroying banner for ad unit");
        // Unsubscribing stops the static MoPubManager events from keeping and calling this
        // instance after HwAdsCtrl replaces it.
        UnregisterEvents();
        OnAdShown = null;
        OnAdClicked = null;
        OnAdFailed = null;
    }

    private void RegisterEvents()
    {
        MoPubManager.OnAdLoadedEvent += OnMoPubAdLoaded;
        MoPubManager.OnAdFailedEvent += OnMoPubAdFailed;
        MoPubManager.OnAdClickedEvent += OnMoPubAdClicked;
    }

    private void UnregisterEvents()
    {
        MoPubManager.OnAdLoadedEvent -= OnMoPubAdLoaded;
        MoPubManager.OnAdFailedEvent -= OnMoPubAdFailed;
        MoPubManager.OnAdClickedEvent -= OnMoPubAdClicked;
    }

    private void OnMoPubAdLoaded(string adUnit, float height)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log(TAG + "ad loaded:" + adUnit);
            if (OnAdShown != null)
            {
                OnAdShown();
            }
            // OnAdShown fires on the load event and is then cleared, so each callback added
            // through ShowBanner runs at most once; the failure and click callbacks stay attached.
            OnAdShown = null;
        }
    }

    private void OnMoPubAdFailed(string adUnit, string error)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log(TAG + "ad load failed:" + adUnit + " error msg:" + error);
            if (OnAdFailed != null)
            {
                OnAdFailed();
            }
        }
    }

    private void OnMoPubAdClicked(string adUnit)
    {
        if (adUnit == adUnitid)
        {
            Debug.Log(TAG + "ad clicked");
            if (OnAdClicked != null)
            {
                OnAdClicked();
            }
        }
    }
}
