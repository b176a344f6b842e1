/*
 * Drives the subscription purchase panel. Two price buttons pick one of two plans, and the buy
 * button requests the matching store product. Close, open and evtVipBuyShow toggle the panel.
 * curSel carries the choice from the price buttons to the buy handler and starts at 0. A
 * successful purchase stores subscribe status 1 or 2, raises evtNoAdsRestore(true) and hides the
 * panel.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Video;
using DarkTonic.MasterAudio;


public class VipBuyUICtrl : MonoBehaviour
{
    public Button closeBtn;
    public Button priceBtn1;
    public Button priceBtn2;

    public CanvasGroup cg;
    public Button buyBtn;
    public Button openBtn;

    public Image status4;
    public Image status5;
    public Image status6;
    
    
    public Text price1Text;
    public Text price2Text;
    
    public Text priceHint;

    public VideoPlayer videoplayer;
    
    /// <summary>
    /// Index 0 is shown for plan 0 and index 1 for plan 1, on all three status images.
    /// </summary>
    public Sprite[] rightStatusSprite;
    
    /// <summary>
    /// Index 0 is the selected button look and index 1 the unselected one; selTextColor follows the
    /// same order.
    /// </summary>
    public Sprite[] priceSelSprite;
    
    public Color[] selTextColor;

    public Button termBtn;
    public Button privacyBtn;

    private int curSel = 0;


    void Start()
    {
        // Paused at start, so the video plays only while the panel is shown.
        videoplayer.Pause();
        openBtn.onClick.AddListener(() =>
        {
            Show();
        });

        closeBtn.onClick.AddListener(() =>
        {
            Hide();
        });
        

        // Selecting a plan updates both buttons, the hint text ID and all three status images
        // together; SetNativeSize resizes each image to fit its new sprite.
        priceBtn1.onClick.AddListener(() =>
        {
            priceBtn1.GetComponent<Image>().sprite = priceSelSprite[0];
            priceBtn2.GetComponent<Image>().sprite = priceSelSprite[1];
            price1Text.color = selTextColor[0];
            price2Text.color = selTextColor[1];
            priceHint.GetComponent<TextViewCtrl>().SetID(101);
            status4.sprite = rightStatusSprite[0];
            status5.sprite = rightStatusSprite[0];
            status6.sprite = rightStatusSprite[0];
            status4.SetNativeSize();
            status5.SetNativeSize();
            status6.SetNativeSize();
            curSel = 0;
        });
        
        priceBtn2.onClick.AddListener(() =>
        {
            priceBtn2.GetComponent<Image>().sprite = priceSelSprite[0];
            priceBtn1.GetComponent<Image>().sprite = priceSelSprite[1];
            price2Text.color = selTextColor[0];
            price1Text.color = selTextColor[1];
            priceHint.GetComponent<TextViewCtrl>().SetID(102);
            status4.sprite = rightStatusSprite[1];
            status5.sprite = rightStatusSprite[1];
            status6.sprite = rightStatusSprite[1];
            status4.SetNativeSize();
            status5.SetNativeSize();
            status6.SetNativeSize();
            curSel = 1;
        });

        // Buys the plan in curSel; the callback acts only when the result is true, so a false
        // result leaves the panel open and the status unchanged.
        buyBtn.onClick.AddListener(() =>
        {
            if (curSel == 0)
            {
                ZALNERIO.IAPCtrl.BuyProduct("ios.hexland.subscribe02", (bool ret) => 
                {
                    if (ret) {
                        
                        GlobalPersistanceData.SetSubscribeStatus(1);
                        UIEvent.evtNoAdsRestore.Invoke(true);
                        Hide();
                    }
                });
            }
            else
            {
                ZALNERIO.IAPCtrl.BuyProduct("ios.hexland.subscribe01", (bool ret) =>
                {
                    if (ret)
                    {
                        GlobalPersistanceData.SetSubscribeStatus(2);
                        UIEvent.evtNoAdsRestore.Invoke(true);
                        Hide();
                    }
                });
            }
        });
        
        termBtn.onClick.AddListener((() =>
        {
            WWW www = new WWW("https://games.example/common/hexland/terms.html");
            Application.OpenURL(www.url);
        }));
        
        privacyBtn.onClick.AddListener((() =>
        {
            WWW www = new WWW("https://games.example/common/hexland/privacy.html");
            Application.OpenURL(www.url);
        }));
        
        
        // Registered in Start, so an invoke before this object's Start runs is not heard; removed
        // in OnDestroy.
        UIEvent.evtVipBuyShow.AddListener(Show);
    }

    /// <summary>
    /// Removes the static-event listener so the destroyed panel is not called later.
    /// </summary>
    void OnDestroy()
    {
        UIEvent.evtVipBuyShow.RemoveListener(Show);
    }

    /// <summary>
    /// Hides the panel, stops it taking input and pauses its video.
    /// </summary>
    private void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        videoplayer.Pause();
    }

    private void Show()
    {
        // Once a subscription is active, openBtn and evtVipBuyShow do nothing.
        if (GlobalPersistanceData.Instance.IsSubscribeOpen.Value > 0)
        {
            return;
        }
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
        videoplayer.Play();
        // Stores today's date as a string in the current culture's format.
        PlayerPrefs.SetString("VipBuyShowToday", System.DateTime.Today.ToString());
    }
}
