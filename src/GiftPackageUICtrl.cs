/*
 * Runs a timed free-coin gift panel: a countdown runs until the stored gift time passes, then a
 * button offers coins for watching a rewarded video. A successful watch grants the coins and
 * pushes the gift time forward, which restarts the countdown. State is shared through the
 * persisted gift flag and the persisted gift time. The time subscription derives the flag, the
 * flag subscription switches the panel between countdown and claim mode, and Update flips the flag
 * once the countdown expires. Show and Hide only toggle the canvas group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UniRx;

public class GiftPackageUICtrl : MonoBehaviour
{
    public CanvasGroup cg;

    public Button CloseBtn;
    public Button OpenBtn;
    public Button GetBtn;

    public Image iconImage;
    public Text text;
    public Image pointImage;
    public Text timeText;

    /// <summary>
    /// Coin amount read in init and granted on success; WaitAddCoin reads this field, so the grant
    /// is the value shown when the button was set up.
    /// </summary>
    int coinCount;
    int timeSet;
    TimeSpan timeSpan;
    IDisposable getSubscription;
    IDisposable timeSubscription;

    void Start()
    {
        AddEvent();
        timeSet = AdMgr.Gift_Time;

        // When the flag is true the panel is in claim mode and init rebuilds the claim button;
        // when false the button is hidden and the countdown text takes over.
        getSubscription = GlobalPersistanceData.Instance.GiftPaackageGet.Subscribe(x =>
        {
            if (x)
            {
                pointImage.enabled = true;
                timeText.enabled = false;
                init();
            }
            else
            {
                pointImage.enabled = false;
                timeText.enabled = true;

                GetBtn.interactable = false;
                GetBtn.gameObject.SetActive(false);
            }
        });

        // Any change of the gift time recomputes the flag, so writing a future time after a claim
        // is what returns the panel to countdown mode.
        timeSubscription = GlobalPersistanceData.Instance.GiftGetTime.Subscribe(x =>
        {
            if (DateTime.Now >= x)
            {
                GlobalPersistanceData.SetGiftPaackageGet(true);
            }
            else
            {
                GlobalPersistanceData.SetGiftPaackageGet(false);
            }
        });

    }

    private void Update()
    {
        // Nothing to count down in claim mode.
        if (GlobalPersistanceData.Instance.GiftPaackageGet.Value)
        {
            return;
        }
        timeSpan = GlobalPersistanceData.Instance.GiftGetTime.Value - DateTime.Now;
        // Only the minute and second components of the span are shown: 2 min 5 s left gives
        // "2:5S", and 45 s left gives "45S".
        if (timeSpan.Minutes > 0)
        {
            timeText.text = timeSpan.Minutes + ":" + timeSpan.Seconds + "S";
        }
        else
        {
            timeText.text = timeSpan.Seconds + "S";
        }
        text.text = timeText.text;

        // The coin icon stays hidden during the countdown; init turns it back on.
        iconImage.enabled = false;

        // Once the stored time is reached the flag goes true, and its subscription switches the
        // panel to claim mode.
        if (DateTime.Now >= GlobalPersistanceData.Instance.GiftGetTime.Value)
        {
            if (!GlobalPersistanceData.Instance.GiftPaackageGet.Value)
            {
                GlobalPersistanceData.SetGiftPaackageGet(true);
            }
        }
    }

    /// <summary>
    /// Per-frame loop with the same countdown and expiry logic as Update, ending once the flag is
    /// set.
    /// </summary>
    IEnumerator TimeShow()
    {
        while (!GlobalPersistanceData.Instance.GiftPaackageGet.Value)
        {
            timeSpan = GlobalPersistanceData.Instance.GiftGetTime.Value - DateTime.Now;
            if (timeSpan.Minutes > 0)
            {
                timeText.text = timeSpan.Minutes + ":" + timeSpan.Seconds+"S";
            }
            else
            {
                timeText.text = timeSpan.Seconds + "S";
            }
            if (DateTime.Now >= GlobalPersistanceData.Instance.GiftGetTime.Value)
            {
                GlobalPersistanceData.SetGiftPaackageGet(true);
                yield break;
            }
            yield return null;
        }
    }

    void init()
    {
        coinCount = MyinfoData.getGiftCoinCount();
        text.text = coinCount.ToString();
        iconImage.enabled = true;
        GetBtn.interactable = true;
        GetBtn.gameObject.SetActive(true);
        // init runs every time the flag becomes true, so old handlers are cleared first to keep
        // one ad request per click.
        GetBtn.onClick.RemoveAllListeners();
        GetBtn.onClick.AddListener(() =>
        {
            // If no video is ready, the loading panel is shown with the same callback instead.
            if (IAP_Ad.IsVideoADPlayable.Value)
            {
                AdMgr.Instance.ShowReward((x) => CallbackGiftVideo(x));
            }
            else
            {
                AdsLoadingUICtrl.Instance.Show((x) => CallbackGiftVideo(x));
            }
            GA_Ctrl.GA_EVENT("giftpackagescreen", "video", "click");
        });

        // The status event carries false for success and true for failure, matching what
        // CallbackGiftVideo invokes.
        UIEvent.evtGetGiftStatu.RemoveAllListeners();
        UIEvent.evtGetGiftStatu.AddListener(x =>
        {
            if (!x)
            {
                GA_Ctrl.GA_EVENT("giftpackagescreen", "video", "success");
                GetBtn.interactable = false;
                GetBtn.gameObject.SetActive(false);
                // Coins are added after 0.1 s. The new gift time is now plus AdMgr.Gift_Time
                // seconds, which through the time subscription sets the flag false and restarts
                // the countdown.
                StartCoroutine(WaitAddCoin(coinCount));
                GlobalPersistanceData.SetGiftGetTime(DateTime.Now.AddSeconds(AdMgr.Gift_Time));
            }
            else
            {
                GA_Ctrl.GA_EVENT("giftpackagescreen", "video", "failed");
                // On failure the button stays available for another try.
                GetBtn.interactable = true;
                GetBtn.gameObject.SetActive(true);
            }
        });
    }

    /// <summary>
    /// Translates the ad result into the inverted status event: ret true invokes false (granted),
    /// and ret false invokes true (failed).
    /// </summary>
    void CallbackGiftVideo(bool ret)
    {
        if (ret)
        {
            GA_Ctrl.GA_EVENT("HomeScreen", "Gift", true);
            UIEvent.evtGetGiftStatu.Invoke(false);
        }
        else
        {
            GA_Ctrl.GA_EVENT("HomeScreen", "Gift", false);
            UIEvent.evtGetGiftStatu.Invoke(true);
            Debug.LogError("看广告失败了，没有金币");
        }
    }

    IEnumerator WaitAddCoin(int coincount)
    {
        yield return new WaitForSeconds(0.1f);
        GlobalPersistanceData.AddCoin(coinCount);
    }

    /// <summary>
    /// Grants coins directly without an ad, restarts the gift timer and plays the coin sound at the
    /// persisted audio volume.
    /// </summary>
    void GetBtnClick()
    {
        GetBtn.interactable = false;
        GetBtn.gameObject.SetActive(false);
        GlobalPersistanceData.AddCoin(coinCount);
        GlobalPersistanceData.SetGiftGetTime(DateTime.Now.AddSeconds(AdMgr.Gift_Time));
        MasterAudio.PlaySound3DAtVector3AndForget("GetCoin", Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);
    }

    void AddEvent()
    {
        CloseBtn.onClick.AddListener(Hide);
        OpenBtn.onClick.AddListener(Show);
    }

    void RemoveEvent()
    {
        CloseBtn.onClick.RemoveListener(Hide);
        OpenBtn.onClick.RemoveListener(Show);
    }

    /// <summary>
    /// Detaches the button listeners and both subscriptions so the persisted data no longer calls
    /// into this destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        RemoveEvent();
        getSubscription?.Dispose();
        timeSubscription?.Dispose();
    }

    void Show()
    {
        cg.DOFade(1, 0.5f);
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    void Hide()
    {
        // Kills a running fade-in first; otherwise it would keep raising alpha after the panel is
        // hidden.
        cg.DOKill();
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }
}
