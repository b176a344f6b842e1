/*
 * Panel offering a rewarded video, reached through the static Instance set in Awake. OK plays the
 * video if it is loaded and otherwise passes the same callback to the ads loading panel. Success
 * sets isRewardSuccess, hides the panel and goes to the main screen without the interstitial.
 * Close hides the panel and shows the interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveInterUICtrl : MonoBehaviour
{
    public bool isRewardSuccess { get; set; }
    public CanvasGroup cg;
    public Button okBtn;
    public Button closeBtn;

    public static RemoveInterUICtrl Instance;
    private void Awake()
    {
        Instance = this;
        isRewardSuccess = false;
    }

    private void Start()
    {
        okBtn.onClick.AddListener(() => {
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                GA_Ctrl.GA_EVENT("RemoveInter", "RV","Dianji");
                AdMgr.Instance.ShowReward(CallBackRemoveInterVideo);
                // OK is disabled while the video plays; the callback turns it back on whatever the
                // result.
                okBtn.interactable = false;
            }
            else
            {
                AdsLoadingUICtrl.Instance.Show(CallBackRemoveInterVideo);
            }
        });

        closeBtn.onClick.AddListener(()=> {
            Hide();
            GameOverUICtrl.Instance.ShowInterAd();
        });
    }

    public void Show()
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    void CallBackRemoveInterVideo(bool ret)
    {
        okBtn.interactable = true;
        // Only a true result leaves the panel; on failure it stays open so the player can try
        // again or close it.
        if (ret)
        {
            isRewardSuccess = true;
            Hide();
            GameOverUICtrl.Instance.GotoMain();
            GA_Ctrl.GA_EVENT("RV", "RemoveInter", "Success");
        }
        else
        {
            GA_Ctrl.GA_EVENT("RemoveInter", "shipin", "Shibai");
        }
    }

    void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }
}
