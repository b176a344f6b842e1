/*
 * Drives the end-of-round result screen. Entitas group events for players with KillCount or
 * HoldSize update the kill and area texts for the entity whose id equals MyinfoData.ID. On
 * gotoGameOverUI, Show tweens the area bar over two seconds, loops a sprite animation, picks a
 * prop for the video demo button, and enables restart after a two-second coroutine. The demo
 * button plays a rewarded video and, on success, raises reStartGame. The restart button passes
 * through interstitial-ad checks and ends in GotoMain, which raises gotoMainUI. Init hides the
 * screen on startGame, reStartGame, gotoMainUI and firstGotoMainUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AudienceNetwork;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Globalization;

[RequireComponent(typeof(CanvasRenderer), typeof(RectTransform))]
public class GameOverUICtrl : MonoBehaviour
{
    public static GameOverUICtrl Instance;

    Contexts ctx;
    public CanvasGroup cg;
    public Button RestartBtn;
    IGroup<GameEntity> PlayerGroup;
    public Text KillCountText;
    public Text SizePercentText;
    public Image animImage;
    public List<Sprite> animList;
    public Button skinDemoBtn;
    public int propIndex;
    public Text videoDemoText;
    /// <summary>
    /// Area share in percent, rounded to two decimals and set only by AddHoldSize. Show and
    /// ShowGotoMainBtn read it for the bar and the final text.
    /// </summary>
    private float curarea;
    public Image areaImage;
    public RectTransform restartText;
    private NativeAd nativeAd;
    bool isIPad()
    {
        return false;
    }
    private void Awake()
    {
        // At an aspect of 0.75 (for example 1536 by 2048) the demo button is shrunk and the
        // animation moved up 60 units. The 0.001 tolerance absorbs float rounding in the division.
        float wh = (float)Screen.width / (float)Screen.height;
        if (Mathf.Abs(wh - 0.75f) <= 0.001f)
        {
            Debug.LogError("screen rate");
            skinDemoBtn.transform.localScale *= 0.8f;
            var pos = animImage.rectTransform.anchoredPosition;
            pos.y += 60f;
            animImage.rectTransform.anchoredPosition = pos;
        }
        Instance = this;

        if (isIPad())
        {
            nativePanel.localScale *= 0.5f;
        }
    }
    void Start ()
    {
        ctx = Contexts.sharedInstance;
        PlayerGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank));
        // Entitas returns the same cached group for an equal matcher, which is what lets OnDestroy
        // detach these handlers by calling GetGroup again.
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityAdded += AddKillCount;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityUpdated += UpdateKillCount;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityAdded += AddHoldSize;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityUpdated += UpdateHoldSize;

        GameEvent.evtGameCtrl.AddListener(Init);
        
        RestartBtn.onClick.AddListener(RestartBtnClick);

        skinDemoBtn.onClick.AddListener(() => {
            if (nativeAd != null)
            {
                nativeAd.Dispose();
                nativeAd = null;
            }
            // The button stays disabled until CallbackDemoVideo runs, so a second press cannot
            // start another video. When no video is ready, the loading screen is given the same
            // callback.
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                GA_Ctrl.GA_EVENT("SettlementScreen", "JiNeng", "Dianji");
                isWatchVideo = true;
                AdMgr.Instance.ShowReward(CallbackDemoVideo);
                skinDemoBtn.interactable = false;
            }
            else
            {
                AdsLoadingUICtrl.Instance.Show(CallbackDemoVideo);
            }
        });

    }

    void CallbackDemoVideo(bool watch)
    {
        // Re-enabled on every outcome, whether or not the video was watched.
        skinDemoBtn.interactable = true;

        if (watch)
        {
            Debug.Log("gameover propindex = " + propIndex);
            // Both statics are set before reStartGame is raised, so they are already in place when
            // that event's listeners run. One of those listeners is this class's Init, which hides
            // the screen.
            GameCtrl.curDemoType = VideoDemoType.Prop;
            GameCtrl.curPropIndex = propIndex;
            //勿删
            if (propIndex == 0)
            {
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bk");
            }
            else
            {
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bj");
            }
            GA_Ctrl
            .GA_EVENT("SettlementScreen", "JiNeng", "Chenggong");
            GA_Ctrl.GA_EVENT("RV", "JieSuan", "Success");

            GameEvent.evtGameCtrl.Invoke(GameStatusType.reStartGame);
        }
        else
        {
            GA_Ctrl
            .GA_EVENT("SettlementScreen", "JiNeng", "Shibai");
        }
        isWatchVideo = false;

    }

    /// <summary>
    /// 更新下一局demo的道具，0加速，1变大，随机选择
    /// </summary>
    void UpdateSkinDemoPanel()
    {

        skinDemoBtn.interactable = true;
        // Next(2) yields 0 or 1, and this value is what CallbackDemoVideo later copies into
        // GameCtrl.curPropIndex.
        propIndex = new System.Random().Next(2);
        //勿删
        if (propIndex == 0)
        {
            videoDemoText.GetComponent<TextViewCtrl>().SetID(118);
            GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "JieSuanYe", "Jiasuan");
        }
        else
        {
            videoDemoText.GetComponent<TextViewCtrl>().SetID(117);
            GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "JieSuanYe", "Bianda");
        }
    }

    void UpdateHoldSize(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            // Players without a NoHealth component are ignored, and the text changes only while
            // noHealth is false. Unlike AddHoldSize, this leaves curarea unchanged, so the final
            // text in ShowGotoMainBtn shows the value from the last AddHoldSize call.
            if (!entity.hasNoHealth)
            {
                return;
            }
            if (entity.noHealth.noHealth == false)
            {
                // Share of maxCount as a percentage, rounded to two decimals: size 150 with
                // maxCount 1000 gives 0.15 * 100 = 15, shown as 15%.
                SizePercentText.text = Math.Round(entity.holdSize.size / MapSetting.maxCount * 100, 2) + "%";
            }
        }
    }
    void AddHoldSize(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            if (!entity.hasNoHealth)
            {
                return;
            }
            if (entity.noHealth.noHealth == false)
            {
                curarea = (float)Math.Round(entity.holdSize.size / MapSetting.maxCount * 100, 2);
                SizePercentText.text = curarea + "%";
            }

        }
    }
    void UpdateKillCount(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            KillCountText.text = entity.killCount.value.ToString();
            // Every kill-count change is passed to SetBestKillCount, not just the last one of the
            // round.
            GlobalPersistanceData.SetBestKillCount(entity.killCount.value);
        }
    }
    void AddKillCount(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            KillCountText.text = entity.killCount.value.ToString();
        }
    }

    void OnDestroy()
    {
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityAdded -= AddHoldSize;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize)).OnEntityUpdated -= UpdateHoldSize;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityAdded -= AddKillCount;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillCount)).OnEntityUpdated -= UpdateKillCount;

        GameEvent.evtGameCtrl.RemoveListener(Init);
        // Clears every listener on that event, including any added by other objects.
        UIEvent.evtSkinDemoStatu.RemoveAllListeners();

        RestartBtn.onClick.RemoveListener(RestartBtnClick);
    }

    void Init(GameStatusType gameType)
    {
        switch (gameType)
        {
            case GameStatusType.none:
                break;

            case GameStatusType.startGame:
                Hide();
                break;

            case GameStatusType.inGaming:
                break;

            case GameStatusType.reviveToGame:
                break;

            case GameStatusType.reStartGame:
                Hide();
                break;

            case GameStatusType.gotoReviveUI:
                break;

            case GameStatusType.gotoGameOverUI:
                // The default-skin index is regenerated, and a suit value of -1 is passed back to
                // the main menu, before the screen appears.
                MainMenuUICtrl.Instance.GenerateDefautSkinRandomIndex();
                if (GlobalPersistanceData.Instance.CurSelSuit.Value == -1)
                {
                    MainMenuUICtrl.Instance.CurSelSuitChanged(-1);
                }
                Show();
                break;

            case GameStatusType.gotoMainUI:
                Hide();
                break;

            case GameStatusType.firstGotoMainUI:
                Hide();
                break;

            default:
                break;
        }
    }

    void RestartBtnClick()
    {
        ShowAds();

    }
    private void ShowAds()
    {
        Debug.LogError("restart btn clicked");
        bool canshow = AdMgr.Instance.CanShowInterAd();

        Debug.LogError("restart canshowad = " + canshow);

        GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "JieSuanYe", "HuiShouYe");
        // With the switch at 1, a loaded and allowed interstitial, while the remove-interstitial
        // reward has not succeeded, opens RemoveInterUICtrl instead of an ad; that path does not
        // call GotoMain here. Every other case with the switch at 1 goes straight to GotoMain.
        // With any other switch value, the interstitial is shown when allowed.
        if (AdMgr.RVRemoveInter_Switch == 1)
        {
            if (AdMgr.Instance.IsInterStitialAdLoaded &&
                 !RemoveInterUICtrl.Instance.isRewardSuccess)
            {
                if (canshow)
                {
                    if (nativeAd != null)
                    {
                        nativeAd.Dispose();
                        nativeAd = null;
                    }
                    Debug.LogError("show removeinterui");

                    // Swaps the native panel back for the animation image, undoing what
                    // NativeAdDidLoad set.
                    nativePanel.gameObject.SetActive(false);
                    animImage.gameObject.SetActive(true);
                    RemoveInterUICtrl.Instance.Show();

                }
                else
                {
                    Debug.LogError("GotoMain 111 = ");
                    GotoMain();
                }
            }
            else
            {
                Debug.LogError("GotoMain 222 = ");
                GotoMain();
            }
        }
        else
        {
            if (canshow)
            {
                ShowInterAd();
            }
            else
            {
                GotoMain();
            }
        }
    }
    public void ShowInterAd() {
        IAP_Ad.ShowInterAd((ret) => {
            Debug.LogError("inter close");
            // GotoMain runs when the ad closes, whatever ret is; ret only decides whether the
            // analytics event is sent.
            GotoMain();
            if (ret) {
                GA_Ctrl.GA_EVENT("RV", "Inter2Reward", "Success");
            }
        });
    }
    public void GotoMain()
    {
        // Init answers gotoMainUI with Hide, so raising it also closes this screen.
        GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoMainUI);

        GA_Ctrl.GA_EVENT("SettlementScreen", "SettlementRestartClick");

        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bl");
    }

    void Show()
    {
        AdMgr.Instance.HideBanner();
        restartText.gameObject.SetActive(false);
        RestartBtn.interactable = false;
        SizePercentText.text = "0%";
        // Both calls use the string form because StopCoroutine(string) stops only coroutines
        // started by the same string. This restarts the two-second timer instead of running a
        // second one alongside it.
        StopCoroutine("ShowGotoMainBtn");
        StartCoroutine("ShowGotoMainBtn");
        // Below 20%, the bar tweens to 0.2 while the text is scaled back to the real share. With
        // curarea 8, a fill of 0.1 shows 0.1 / 0.2 * 8 = 4%, and the tween ends at 8%. At 20% or
        // more, the bar goes to curarea / 100 and the text reads the fill times 100.
        float minAreaProgress = 0.2f;
        areaImage.fillAmount = 0;
        AdMgr.Instance.setGameCount();
        if (curarea < minAreaProgress * 100)
        {
            var t = DOTween.To(() => areaImage.fillAmount, x => areaImage.fillAmount = x, minAreaProgress, 2f);
            t.OnUpdate(() =>
            {
                SizePercentText.text = Math.Round(areaImage.fillAmount / minAreaProgress * curarea, 2) + "%";
            });
        }
        else
        {
            var t = DOTween.To(() => areaImage.fillAmount, x => areaImage.fillAmount = x, curarea / 100, 2f);
            t.OnUpdate(() =>
            {
                SizePercentText.text = Math.Round(areaImage.fillAmount * 100, 2) + "%";
            });
        }
        // The count is incremented first, so the Challenge event carries a count that includes
        // this round.
        GlobalPersistanceData.addGameCount();
        GA_Ctrl.GA_EVENT("Challenge", GlobalPersistanceData.Instance.GameCount.Value, true);
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
        // isPlayAnim is set before the coroutine starts, because AnimSpriteSwitch exits on its
        // first check when the flag is false.
        if (animImage != null && animList.Count > 0)
        {
            isPlayAnim = true;
            StartCoroutine(AnimSpriteSwitch(animImage, animList));
        }
        UpdateSkinDemoPanel();
        animImage.gameObject.SetActive(true);
        nativePanel.gameObject.SetActive(false);
        GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "JieSuanYe", "Show");
    }

    IEnumerator ShowGotoMainBtn()
    {
        yield return new WaitForSeconds(2f);
        // Writes the exact curarea, replacing the last text the tween wrote.
        SizePercentText.text = curarea + "%";
        RestartBtn.interactable = true;
        restartText.gameObject.SetActive(true);
    }

    void GetCoin()
    {
        if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
        {
            if (JoystickMoveCtrl.instance.myPlayer.hasRank && JoystickMoveCtrl.instance.myPlayer.hasKillCount)
            {
                // Battlegrounds pays the leaderboard award for the player's rank plus kills times
                // B, raised to minCoin when not above it. An award of 50, 3 kills and B of 10 give
                // 80; with minCoin 100 the player gets 100.
                coinCount = int.Parse(MyinfoData.getLeadboardAwardConfigure(JoystickMoveCtrl.instance.myPlayer.rank.rank).value)
                    + JoystickMoveCtrl.instance.myPlayer.killCount.value * int.Parse(MyinfoData.getGameOverGetCoinConfigure().B);
                if (coinCount <= int.Parse(MyinfoData.getGameOverGetCoinConfigure().minCoin))
                {
                    coinCount = int.Parse(MyinfoData.getGameOverGetCoinConfigure().minCoin);
                }
                GlobalPersistanceData.AddCoin(coinCount);
            }
        }
        else
        {
            if (JoystickMoveCtrl.instance.myPlayer.hasHoldSize && JoystickMoveCtrl.instance.myPlayer.hasKillCount)
            {
                // Other modes pay area percent times A plus kills times B, truncated to int: a 25%
                // hold with A 2 and 3 kills with B 10 gives 50 + 30 = 80. A and B are parsed with
                // the invariant culture, so a value like 1.5 reads the same under every device
                // locale.
                coinCount = (int)(JoystickMoveCtrl.instance.myPlayer.holdSize.size / MapSetting.maxCount * 100 *
                    float.Parse(MyinfoData.getGameOverGetCoinConfigure().A, CultureInfo.InvariantCulture) +
                    JoystickMoveCtrl.instance.myPlayer.killCount.value * float.Parse(MyinfoData.getGameOverGetCoinConfigure().B, CultureInfo.InvariantCulture));
                if (coinCount <= int.Parse(MyinfoData.getGameOverGetCoinConfigure().minCoin))
                {
                    coinCount = int.Parse(MyinfoData.getGameOverGetCoinConfigure().minCoin);
                }
                GlobalPersistanceData.AddCoin(coinCount);
            }
        }
    }
    bool isWatchVideo;
    int coinCount = 0;
    bool isPlayAnim = false;
    void Hide()
    {
        if (nativeAd != null)
        {
            nativeAd.Dispose();
            nativeAd = null;
        }
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        isPlayAnim = false;
        // Stops ShowGotoMainBtn, so a screen hidden during the wait does not later turn on the
        // restart button, and stops any running AnimSpriteSwitch.
        StopAllCoroutines();

        nativePanel.gameObject.SetActive(false);
    }

    IEnumerator AnimSpriteSwitch(Image image, List<Sprite> list)
    {
        // The index advances before each assignment, so with two or more sprites the first one
        // shown is list[1], and after the last sprite the loop wraps to 0. With a single sprite it
        // stays on list[0]. The three null yields hold each sprite for three frames.
        var i = 0;
        while (true)
        {
            if (!isPlayAnim)
            {
                yield break;
            }
            if (i >= list.Count - 1)
            {
                i = 0;
            }
            else
            {
                i++;
            }
            image.sprite = list[i];
            yield return null;
            yield return null;
            yield return null;
        }
    }

    /// <summary>
    /// Container for the native ad views. Show, Hide and ShowAds hide it, and only NativeAdDidLoad
    /// shows it.
    /// </summary>
    public RectTransform nativePanel;

    [Header("Text:")]
    public Text advertiserName;
    public Text socialContext;
    public Text body;
    public Text sponsored;
    public Text status;
    [Header("Images:")]
    public GameObject mediaView;
    public GameObject iconImage;
    [Header("Buttons:")]
    public Button callToActionButton;
    [Header("Ad Choices:")]
    public AdChoices adChoices;

    public void LoadAd()
    {
        // The ad stored here is the one that the demo button, ShowAds and Hide dispose before
        // taking their own steps.
        nativeAd = new NativeAd(Config_Android.FB_NATIVE_ID);

        // Register the GameObject so it can receive messages.
        nativeAd.RegisterGameObject(gameObject);

        // Set a delegate to get a callback when the ad has been successfully loaded.
        nativeAd.NativeAdDidLoad = () =>
        {
            // The animation image gives way to the native panel only after a successful load, so a
            // failed load leaves the animation on screen.
            animImage.gameObject.SetActive(false);
            nativePanel.gameObject.SetActive(true);
            // Register GameObjects or UI Elements to enable the ad interaction.
            nativeAd.RegisterGameObjectsForInteraction((RectTransform)mediaView.transform, (RectTransform)callToActionButton.transform, (RectTransform)iconImage.transform, null);

            Debug.Log("Native ad loaded.");
            adChoices.SetAd(nativeAd);
            advertiserName.text = nativeAd.AdvertiserName;
            socialContext.text = nativeAd.SocialContext;
            body.text = nativeAd.Body;
            sponsored.text = nativeAd.SponsoredTranslation;
            callToActionButton.GetComponentInChildren<Text>().text = nativeAd.CallToAction;
        };

        // Set a delegate to get a callback when the ad's media asset is loaded.
        nativeAd.NativeAdDidDownloadMedia = () =>
        {
            Debug.Log("Native ad media downloaded");
        };

        // Set a delegate to get a callback if the ad fails to load.
        nativeAd.NativeAdDidFailWithError = (string error) =>
        {
            Debug.Log("Native ad failed to load with error: " + error);
        };

        // Set a delegate to get a callback for when the ad is logged as an impression.
        nativeAd.NativeAdWillLogImpression = () =>
        {
            Debug.Log("Native ad logged impression.");
        };

        // Set a delegate to get a callback when the ad is clicked.
        nativeAd.NativeAdDidClick = () =>
        {
            Debug.Log("Native ad clicked.");
        };

        // Initiate a request to load an ad.
        nativeAd.LoadAd();
        Debug.Log("Native ad loading...");
    }
}
