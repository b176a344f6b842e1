/*
 * Runs the main menu screen: it shows and stores the player's name, moves a progress marker to the
 * best endless-mode percentage, and turns buttons into analytics events and game-state events. It
 * also runs the no-ads purchase and restore flow, the sound and vibration settings panel, and a
 * rewarded-video offer that unlocks a randomly chosen skin, either in an offline popup at launch
 * or in a skin demo panel. The random video skin is held in genVideoSkinId, which ShowOfflineCg,
 * HideOfflineCg and GameCtrlEventListener write and the two video callbacks read.
 * CurSelSuitChanged turns a selected-suit index into a head sprite and the stored head, land,
 * path-colour and path-effect IDs. Animated heads are shown by coroutines that loop until their
 * isvideodynamic or isvip flag is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using ZALNERIO;
using CnControls;
using UnityEngine.Events;
using UniRx;

public class MainMenuUICtrl : MonoBehaviour
{
    public InputField inputField;
    public CanvasGroup Bg;
    public Button endlessBtn;   //无尽模式

    public Text BestSizeEndlessText;
    public RectTransform progrossTF;
    public CanvasGroup canvasGroup;
    public Button skinDemoBtn;
    public VideoDemoType demoType = VideoDemoType.Skin;
    public SkinItem videoSkinItem;
    public Image videoHead;
    /// <summary>
    /// Declared but not read in the code shown here.
    /// </summary>
    private int curMode;
    /// <summary>
    /// Index into _VideoSuitConfigure of the skin offered for a rewarded video, or -1 when
    /// GetSkinDemoRandom had nothing to offer; it is rerolled each time the offline popup closes or
    /// the main UI is entered while that popup is hidden.
    /// </summary>
    private int genVideoSkinId;

    public Button rankBtn;
    public Button noadsBtn;
    public GameObject succObj;
    public GameObject subscribeGo;

    public GameObject SettingPannel;
    public Button SettingBtn;
    public Button RestoreBtn;
    public Button VibrateBtn;
    public Button SoundBtn;
    public Button TaskBtn;
    public Button TaskBtn2;
    public Image curSkinHeadImage;
    public Image redDot;
    public bool isSettingOut = false;
    /// <summary>
    /// Resting local y of the settings panel, captured once in InitSettingPanel so both slide
    /// directions use a fixed anchor.
    /// </summary>
    float settingPanelY;


    /// <summary>
    /// Makes the first arrival at the main UI show the banner after a 4-second delay; later
    /// arrivals show it at once.
    /// </summary>
    bool isfirstenter = true;
    /// <summary>
    /// Base anchored position of the progress marker, taken in Awake before any best-size value can
    /// move it; every later offset is added to this base, not to the current position.
    /// </summary>
    Vector2 progressPos;
    private bool isPlayAnim = true;


    public List<Sprite> logoSprites;
    public Image logoImg;


    public List<Sprite> headSkinSprits;
    public List<Sprite> areaSkinSprits;
    public List<Sprite> pathEffectSprits;
    public List<Sprite> pathColorSprites;

    public List<Sprite> vipLand;
    public List<Sprite> vipHead1;
    public List<Sprite> vipHead2;
    public List<Sprite> vipHead3;
    public List<Sprite> vipHead4;
    public List<Sprite> vipHead5;
    public List<Sprite> vipHead6;
    public List<Sprite> vipHead7;
    public List<Sprite> vipHead8;
    public List<Sprite> vipHead9;

    /// <summary>
    /// Index into _DefaultSuitConfigure used whenever the selected suit is -1, so the default look
    /// stays the same for the life of this menu.
    /// </summary>
    public int curGenerateDefaultSkin = 0;

    public static MainMenuUICtrl Instance;
    public Button offlineClose;
    public Button offlineVideo;
    public Image offlineSkin;
    public CanvasGroup offlineCg;
    public Transform skindemoPos;
    public RectTransform offlinebg;
    public CanvasGroup skindemoCg;
    public Button mainBtn;
    /// <summary>
    /// Handle of the head animation on curSkinHeadImage, stopped before CurSelSuitChanged starts a
    /// new one so two loops never write the same Image.
    /// </summary>
    Coroutine cortoutineCurSkinHead;
    /// <summary>
    /// Handle of the animation on the offline-popup or demo-panel head; the code stops it before
    /// starting another and before hiding the popup.
    /// </summary>
    Coroutine coroutineVideoDynamic;
    private int index;
    private bool isWatchVideo;
    /// <summary>
    /// Loop condition for AnimVideoDynamic; clearing it ends that coroutine at its next step even
    /// if no handle was kept.
    /// </summary>
    private bool isvideodynamic;
    /// <summary>
    /// Loop condition for AnimSpriteSwitch; CurSelSuitChanged resets it to false first and sets it
    /// true only for animated suits.
    /// </summary>
    private bool isvip;

    /// <summary>
    /// Runs before Start, so the default-skin index, the static Instance and the marker base
    /// position are ready before any subscription or event handler uses them.
    /// </summary>
    private void Awake()
    {
        // Chosen first so that a later CurSelSuitChanged(-1) already has a valid default suit
        // index.
        GenerateDefautSkinRandomIndex();
        Instance = this;
        GameEvent.evtGameCtrl.AddListener(GameCtrlEventListener);//游戏状态切换通知事件
        UIEvent.evtBeginbtn.AddListener(ActionEndlessBtn);   //触发Begin按钮的显示
        // Must be read before any BestSizePercent_Endless update moves the marker, or the offsets
        // would pile up.
        progressPos = progrossTF.anchoredPosition;
        // Keeps the skin demo panel hidden and its particles stopped until a demo skin has been
        // picked.
        HideSkinDemo();
        // Width divided by height; a 3:4 screen such as 1536 by 2048 gives exactly 0.75 and passes
        // the 0.001 tolerance, so three controls are scaled to 80%.
        float rate = ((float)Screen.width) / ((float)Screen.height);
        if(Mathf.Abs(rate-0.75f)<=0.001f)
        {
            Debug.LogError("screen rate");
            skinDemoBtn.transform.localScale *= 0.8f;
            endlessBtn.transform.localScale *= 0.8f;
            inputField.transform.localScale *= 0.8f;
        } 
        // Runs at startup, so the offline popup can be showing before the first main-UI event
        // arrives; GameCtrlEventListener checks its alpha for this reason.
        ShowOfflineCg();    
    }

    /// <summary>
    /// Wires every button, reactive-data subscription and event listener of the menu.
    /// InitSettingPanel is called from here and adds the settings-panel handlers.
    /// </summary>
    private void Start()
    {
        // Picks the logo by language: Chinese uses entry 3, traditional Chinese 2, Japanese 1, and
        // every other language 0, so logoSprites needs at least four entries.
        switch (GlobalPersistanceData.Instance.CurrentLanguage.Value)
        {
            case Languege.Chinese:
                logoImg.sprite = logoSprites[3];
                break;
            case Languege.ChineseTraditional:
                logoImg.sprite = logoSprites[2];
                break;
            case Languege.Japanese:
                logoImg.sprite = logoSprites[1];
                break;
            default:
                logoImg.sprite = logoSprites[0];
                break;
        }
        // Resizes the Image to the chosen sprite, since the logo sprites may differ in size.
        logoImg.SetNativeSize();
        inputField.onEndEdit.AddListener((string value) => {
            GA_Ctrl.GA_EVENT("HomeScreen", "Edit Name");
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("as");
            // The empty check runs on the trimmed text, so an entry of only spaces also falls
            // back to the default name.
            if (value.Trim() == string.Empty)
            {
                GlobalPersistanceData.SetMyName("HexSnake_6893");
            }
            else
            {
                string trimmed = value.Trim();
                if (trimmed.Length > 20)
                {
                    // Names longer than 20 characters are cut to their first 20; a 25-character
                    // trimmed name keeps characters 0 to 19.
                    trimmed = trimmed.Substring(0, 20);
                }
                GlobalPersistanceData.SetMyName(trimmed);
            }
        });

        // Writes each stored name back into the field; the check skips the write once the field
        // object has been destroyed.
        GlobalPersistanceData.Instance.MyName.Subscribe(x => {
            if (inputField)
            {
                inputField.text = x;
            }
        });

        GlobalPersistanceData.Instance.BestSizePercent_Endless.Subscribe(value => {
            BestSizeEndlessText.text = value + "%";
            // Shifts the marker left or right by twice the value minus 100, with a floor of -80: 5
            // gives -90 then -80, 50 gives 0 and 100 gives +100.
            float posStep = -100 + value * 2;
            if (posStep < -80)
            {
                posStep = -80;
            }
            Vector2 curTargetPos = progressPos + new Vector2(posStep, 0);
            progrossTF.anchoredPosition = curTargetPos;
            // Scales the value by 100 and rounds up before reporting it to the leaderboard; 12.345
            // becomes 1234.5 and then 1235.
            int realValue = int.Parse(Mathf.Ceil(value * 100).ToString());
            Leaderboard.instance.reportArea(realValue);
            
        });
        GlobalPersistanceData.Instance.BestKillCount.Subscribe(value=> {
            Leaderboard.instance.reportKill(value);
        });
        endlessBtn.onClick.AddListener(() =>
        {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ba");
            GameEvent.evtGameCtrl.Invoke(GameStatusType.startGame);
            GA_Ctrl.GA_EVENT("HomeScreen", "Mode", "Endless");
        });

        GlobalPersistanceData.Instance.CurSelSuit.Subscribe(CurSelSuitChanged);

        // If a rewarded ad is ready, it plays and the button stays disabled until
        // CallBackDemoVideo enables it again. Otherwise the ad-loading screen is shown with the
        // same callback.
        skinDemoBtn.onClick.AddListener(() => {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ay");
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                GA_Ctrl.GA_EVENT("HomeScreen", "PifuJieSuo", "Dianji");
                AdMgr.Instance.ShowReward(CallBackDemoVideo);
                skinDemoBtn.interactable = false;
            }
            else
            {
                AdsLoadingUICtrl.Instance.Show(CallBackDemoVideo);
            } 

        });
        rankBtn.onClick.AddListener(() => {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ar");
            Leaderboard.instance.showLeaderboard();
        });

        // A zero or missing Hw_NoAds flag means no purchase is recorded on this device; the no-ads
        // button gets its handler only in this case and is hidden otherwise.
        if (PlayerPrefs.GetInt("Hw_NoAds", 0) == 0)
        {
            RestoreBtn.GetComponent<Image>().color = Color.gray;
            RestoreBtn.interactable = false;
            noadsBtn.onClick.AddListener(() => {
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("at");
                // When the saved noads value is already "1", no purchase is made and only the hint
                // with text ID 58 is shown.
                if (SaveDataInstanceCtrl.Instance.GetDataByKey("noads") == "1")
                {
                    succObj.transform.Find("Text").GetComponent<TextViewCtrl>().SetID(58);
                    succObj.gameObject.SetActive(true);
                    StartCoroutine(HideSuccHint());
                }
                else
                {
                    // On success the local flag is set, the button is hidden and the banner is
                    // removed; on failure only an analytics event is sent.
                    IAPCtrl.BuyProduct("hexsnake.noads", (bool ret) => {
                        if (ret)
                        {
                            PlayerPrefs.SetInt("Hw_NoAds", 1);
                            noadsBtn.gameObject.SetActive(false);
                            succObj.transform.Find("Text").GetComponent<TextViewCtrl>().SetID(48);
                            succObj.gameObject.SetActive(true);
                            AdMgr.Instance.HideBanner();
                            StartCoroutine(HideSuccHint());
                        }
                        else
                        {
                            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("av");
                        }
                });
                }
            });
        }
        else
        {    
            noadsBtn.gameObject.SetActive(false);
            RestoreBtn.GetComponent<Image>().color = Color.gray;
            RestoreBtn.interactable = false;
        }
        // A successful restore raised elsewhere hides the no-ads button as well.
        UIEvent.evtNoAdsRestore.AddListener((bool ret) => {
            if (ret)
            {
                noadsBtn.gameObject.SetActive(false);    
            }
        });

        UIEvent.evtSubscribeSwitch.AddListener((bool ret) => {
            //显示订阅按钮，隐藏订阅按钮
            if (ret || GlobalPersistanceData.Instance.IsSubscribeOpen.Value > 0)
            {
                subscribeGo.SetActive(true);
            }
            else
            {
                subscribeGo.SetActive(false);
            }
        });
        endlessBtn.interactable = true;

        InitSettingPanel();

        // Both task buttons do the same thing apart from their analytics code; they stop the demo
        // particles before the task UI opens.
        TaskBtn.onClick.AddListener(() => {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ax");
            videoSkinItem.HidePs();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoTaskUI);
        });
        TaskBtn2.onClick.AddListener(() => {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("aw");
            videoSkinItem.HidePs();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoTaskUI);
        });

        //RedDot
        GlobalPersistanceData.Instance.IsShowRedDot.Subscribe(value => {
            if(value)
            {
                redDot.gameObject.SetActive(true);
            }
            else
            {
                redDot.gameObject.SetActive(false);
            }
        });

        int consecutiveDay = SeriesDay.Instance.GetConsecutiveLogInNum();
        // The consecutive login count is raised by one before it is sent, so a count of 0 is
        // reported as 1.
        GameEvent.evtTaskCtrl.Invoke(TaskType.seriesdays, consecutiveDay + 1);  //tbl从1开始

        GameEvent.evtUnlockSerialCtrl.AddListener(UnlockedSerialDaysTask);


        //offline CG
        offlineClose.onClick.AddListener(delegate {
            HideOfflineCg();
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bp");
        });

        // Same ad flow as the skin demo button, but the result goes to CallBackOfflineVideo and
        // offlineVideo is the button that gets disabled.
        offlineVideo.onClick.AddListener(delegate {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bo");
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                GA_Ctrl.GA_EVENT("HomeScreen", "PifuJieSuo", "Dianji");
                AdMgr.Instance.ShowReward(CallBackOfflineVideo);  //videodemo CallBack
                offlineVideo.interactable = false;
            }
            else
            {
                AdsLoadingUICtrl.Instance.Show(CallBackOfflineVideo);
            }
        });

        // Tapping the main area closes the settings panel if it is open.
        mainBtn.onClick.AddListener(delegate {
            TakeBackSetting();
        });
    }

    /// <summary>
    /// Shows the offline rewarded-video popup with a random skin, except on the very first launch
    /// or when the OfflineRV_Switch preference is zero.
    /// </summary>
    void ShowOfflineCg()
    {
        // On the first launch the flag is stored and the method returns, so the popup can only
        // appear from the second launch on.
        int openGuide = PlayerPrefs.GetInt("isFirstInstallLogin", 0);
        if (openGuide == 0)
        { ///第一次试的时候不要弹窗
            PlayerPrefs.SetInt("isFirstInstallLogin", 1);
            return;
        }
        int offlineRV_Switch = PlayerPrefs.GetInt("OfflineRV_Switch", 0);
        if (offlineRV_Switch == 0)
        {
            return;
        }
        // A result of -1 means there is no video skin to offer; in that case the popup stays
        // hidden and only an analytics event is sent.
        genVideoSkinId = MyinfoData.GetSkinDemoRandom();
        
        if (genVideoSkinId != -1)
        {
            offlineCg.alpha = 1f;
            offlineCg.blocksRaycasts = true;
            offlineCg.interactable = true;

            // Suit ids in the config are 1-based, hence suitid - 1 when indexing
            // _SkinSuitConfigure.
            int suitid = int.Parse(MyinfoData.gameData._VideoSuitConfigure[genVideoSkinId].suitid);
            SkinSuitConfigure suit_cfg = MyinfoData.gameData._SkinSuitConfigure[suitid - 1];
            int headid = int.Parse(suit_cfg.head);
            // A static head uses one sprite looked up by name; an animated head id from 1 to 5
            // cycles through vipHead5 to vipHead9, and any other id starts no animation.
            if (suit_cfg.isdynamic == "0")
            {
                offlineSkin.sprite = GetHeadSkinSprite(headid);
            }
            else
            {
                isvideodynamic = true;
                if (coroutineVideoDynamic != null)
                {
                    StopCoroutine(coroutineVideoDynamic);
                }
                switch (headid)
                {
                    case 1:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(offlineSkin, vipHead5));
                        break;
                    case 2:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(offlineSkin, vipHead6));
                        break;
                    case 3:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(offlineSkin, vipHead7));
                        break;
                    case 4:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(offlineSkin, vipHead8));
                        break;
                    case 5:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(offlineSkin, vipHead9));
                        break;
                }
            }

        }
        else
        {
            GA_Ctrl.GA_EVENT("ShouYe", "shipinover");
        }
    }

    /// <summary>
    /// Opens the skin demo panel, resumes its particles and then checks for newly unlocked skins,
    /// which may switch to the unlock screen.
    /// </summary>
    void ShowSkinDemo()
    {
        skindemoCg.alpha = 1f;
        skindemoCg.interactable = true;
        skindemoCg.blocksRaycasts = true;
        videoSkinItem.ResumePs();
        UnlockedSerialDaysTask();
    }

    void HideSkinDemo()
    {
        skindemoCg.alpha = 0f;
        skindemoCg.interactable = false;
        skindemoCg.blocksRaycasts = false;
        videoSkinItem.HidePs();
    }
    /// <summary>
    /// Closes the offline popup with a 0.2-second shrink and fade. When the shrink ends it rolls a
    /// new video skin and fades the skin demo panel in with that skin.
    /// </summary>
    void HideOfflineCg()
    {
        // Stops the popup head animation before the flag is cleared so it cannot write to
        // offlineSkin again.
        if (coroutineVideoDynamic != null)
        {
            StopCoroutine(coroutineVideoDynamic);
        }
        isvideodynamic = false;
        Tween shrink = offlinebg.DOScale(0.1f, 0.2f);
        DOTween.To(() => offlineCg.alpha, x => offlineCg.alpha = x, 0f, 0.2f);
        shrink.OnComplete(() => {
            offlineCg.alpha = 0f;
            offlineCg.blocksRaycasts = false;
            offlineCg.interactable = false;
            // The reroll happens only after the popup is fully hidden, so the skin the player was
            // just offered stays in genVideoSkinId until then.
            genVideoSkinId = MyinfoData.GetSkinDemoRandom(); //random it happend before alpha's value become to be 1.
            if (genVideoSkinId != -1)
            {
                int suitid = int.Parse(MyinfoData.gameData._VideoSuitConfigure[genVideoSkinId].suitid);
                SkinSuitConfigure suit_cfg = MyinfoData.gameData._SkinSuitConfigure[suitid - 1];
                int headid = int.Parse(suit_cfg.head);
                if (suit_cfg.isdynamic == "0")
                {
                    videoHead.sprite = GetHeadSkinSprite(headid);
                }
                else
                {
                    isvideodynamic = true;
                    if (coroutineVideoDynamic != null)
                    {
                        StopCoroutine(coroutineVideoDynamic);
                    }
                    switch (headid)
                    {
                        case 1:
                            coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead5));
                            break;
                        case 2:
                            coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead6));
                            break;
                        case 3:
                            coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead7));
                            break;
                        case 4:
                            coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead8));
                            break;
                        case 5:
                            coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead9));
                            break;
                    }
                }
                //show
                Tween fadeIn = DOTween.To(() => skindemoCg.alpha, x => skindemoCg.alpha = x, 1f, 0.3f);
                fadeIn.OnComplete(() => {
                    ShowSkinDemo();
                });
            }
            else
            {
                GA_Ctrl.GA_EVENT("ShouYe", "shipinover");
            }
        });
    }

    /// <summary>
    /// Started by the first main-UI entry so the banner appears 4 seconds later.
    /// </summary>
    IEnumerator ShowBanner()
    {
        yield return new WaitForSeconds(4);
        AdMgr.Instance.ShowBanner();
    }

    /// <summary>
    /// Opens the skin unlock screen when GameCtrl holds newly unlocked skins, stopping the demo
    /// particles first; with an empty list it does nothing.
    /// </summary>
    public void UnlockedSerialDaysTask()
    {
        if(GameCtrl.instance.NewUnlockList.Count>0)
        {
            videoSkinItem.HidePs();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoSkinUnlock);
        }

        
    }

    /// <summary>
    /// Stores the panel's resting y, sets the sound and vibration button colours from the saved
    /// settings, and adds the toggle and restore handlers.
    /// </summary>
    void InitSettingPanel()
    {
        settingPanelY = SettingPannel.transform.localPosition.y;
        SettingBtn.onClick.AddListener(() => {
            isSettingOut = !isSettingOut;
            ChangeSettingPanelMode();

        });
        // White means on and gray means off, for both the sound and the vibration button.
        if (GlobalPersistanceData.Instance.AudioPlay.Value)
        {
            SoundBtn.GetComponent<Image>().color = Color.white;
        }
        else
        {
            SoundBtn.GetComponent<Image>().color = Color.gray;
        }
        if (GlobalPersistanceData.Instance.VibratePlay.Value)
        {
            VibrateBtn.GetComponent<Image>().color = Color.white;
        }
        else
        {
            VibrateBtn.GetComponent<Image>().color = Color.gray;
        }
        VibrateBtn.onClick.AddListener(() => {
            if (GlobalPersistanceData.Instance.VibratePlay.Value)
            {
                GlobalPersistanceData.SetVibratePlay(false);
                VibrateBtn.GetComponent<Image>().color = Color.gray;
            }
            else
            {
                GlobalPersistanceData.SetVibratePlay(true);
                VibrateBtn.GetComponent<Image>().color = Color.white;
            }

        });
        // Every change to AudioPlay, including those made by SoundBtn below, saves the audio value
        // as 1 or 0 and mutes or unmutes the music.
        GlobalPersistanceData.Instance.AudioPlay.Subscribe(value => {
            if(value)
            {
                GlobalPersistanceData.SetAudioValue(1);
                MusicCtrl.UnMute();
            }else
            {
                GlobalPersistanceData.SetAudioValue(0);
                MusicCtrl.Mute();
            }
        }); 
        SoundBtn.onClick.AddListener(() => {
            if (GlobalPersistanceData.Instance.AudioPlay.Value)
            {
                GlobalPersistanceData.SetAudioPlay(false);
                SoundBtn.GetComponent<Image>().color = Color.gray;
            }
            else
            {
                GlobalPersistanceData.SetAudioPlay(true);
                SoundBtn.GetComponent<Image>().color = Color.white;
            }
        });

        // Does nothing while the saved noads value is "0"; otherwise it shows the hint with text
        // ID 40, disables itself, hides the no-ads button and sets the local flag.
        RestoreBtn.onClick.AddListener(() => {
            if (SaveDataInstanceCtrl.Instance.GetDataByKey("noads") == "0")
                return;
            succObj.transform.Find("Text").GetComponent<TextViewCtrl>().SetID(40);
            succObj.gameObject.SetActive(true);
            StartCoroutine(HideSuccHint());
            RestoreBtn.GetComponent<Image>().color = Color.gray;
            RestoreBtn.interactable = false;
            noadsBtn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("Hw_NoAds", 1);
        });

    }

    /// <summary>
    /// Slides the panel and turns the settings button according to isSettingOut, which the caller
    /// must flip first; both tweens last 0.5 s.
    /// </summary>
    void ChangeSettingPanelMode()
    {
        if (isSettingOut)
        {
            float panelY = SettingPannel.transform.localPosition.y;
            Debug.LogError("true des = " + panelY);
            // The moves go to 240 units out from the starting y and back to it, so a tap while the
            // panel is still moving does not shift its place.
            SettingPannel.transform.DOLocalMoveY(settingPanelY - 240f, 0.5f);
            // The button turns to -180 degrees while the panel is out and back to 0 when it
            // returns.
            SettingBtn.transform.DORotate(new Vector3(0, 0, -180), 0.5f);

        }
        else
        {
            float panelY = SettingPannel.transform.localPosition.y;
            Debug.LogError("false des = " + panelY);
            SettingPannel.transform.DOLocalMoveY(settingPanelY, 0.5f);
            SettingBtn.transform.DORotate(new Vector3(0, 0, 0), 0.5f);
        }
    }

    /// <summary>
    /// Result of the demo-panel rewarded video. On success it unlocks the offered skin, selects it
    /// and starts a game; in every case it enables the button again.
    /// </summary>
    void CallBackDemoVideo(bool ret)
    {
        skinDemoBtn.interactable = true;
        if (ret)
        {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bb");
            GameCtrl.curDemoType = demoType;
            //将该皮肤解锁
            int taskid = int.Parse(MyinfoData.gameData._VideoSuitConfigure[genVideoSkinId].id);
            Debug.LogError("taskid = " + taskid);
            SnapCharMgr.Instance.TaskChange(TaskType.video, taskid);
            // The task id is looked up after TaskChange has run; if it is not in UnlockTaskList,
            // IndexOf returns -1, which CurSelSuitChanged treats as the default suit.
            int index = GlobalPersistanceData.Instance.UnlockTaskList.IndexOf(taskid);
            Debug.LogError("index = " + index); 
            // Updates the head image and current IDs at once, then also stores the selection.
            CurSelSuitChanged(index);
            GlobalPersistanceData.SetCurSelSuit(index);
            GA_Ctrl.GA_EVENT("HomeScreen", "PifuJieSuo", "Chenggong");
            GameEvent.evtGameCtrl.Invoke(GameStatusType.startGame);
            GA_Ctrl.GA_EVENT("RV", "ShouYe", "Success");
        }
        else
        {
            GA_Ctrl.GA_EVENT("HomeScreen", "PifuJieSuo", "Shibai");
        }
        isWatchVideo = false;

    }

    /// <summary>
    /// Result of the offline-popup rewarded video. On success it unlocks the offered skin and
    /// closes the popup; in every case it enables the button again.
    /// </summary>
    void CallBackOfflineVideo(bool ret)
    {
        offlineVideo.interactable = true;
        if (ret)
        {
            GameCtrl.curDemoType = demoType;
            // Read before HideOfflineCg, which rerolls genVideoSkinId once its shrink ends.
            int taskid = int.Parse(MyinfoData.gameData._VideoSuitConfigure[genVideoSkinId].id);
            Debug.LogError("taskid = " + taskid);
            SnapCharMgr.Instance.MainMenuUnlock(TaskType.video, taskid);  //解锁
            // Closing the popup also leads on to the skin demo panel with a newly rolled skin.
            HideOfflineCg();
            GA_Ctrl.GA_EVENT("RV", "Offline", "Success");
        }
        else
        {
            GA_Ctrl.GA_EVENT("HomeScreen", "Offline", "Shibai");
        }
        isWatchVideo = false;
    }

    /// <summary>
    /// Hides the success hint 1.5 seconds after it was shown.
    /// </summary>
    IEnumerator HideSuccHint()
    {
        yield return new WaitForSeconds(1.5f);
        succObj.gameObject.SetActive(false);
    }


    /// <summary>
    /// Fills the skin demo panel from genVideoSkinId; it is called with a 0.1-second delay after
    /// genVideoSkinId has been rolled in GameCtrlEventListener.
    /// </summary>
    void UpdateSkinDemoPanel()
    {
        // While isWatchVideo is true the panel is left as it is.
        if (isWatchVideo)
        {
            return;
        }
        // Any earlier head animation is stopped before a new skin is shown.
        isvideodynamic = false;
        if (coroutineVideoDynamic != null)
        {
            StopCoroutine(coroutineVideoDynamic);
        }
        skinDemoBtn.interactable = true;
        // -1 means there is nothing to offer, so the panel is hidden instead.
        if (genVideoSkinId != -1)
        {
            // Opened before the sprite is chosen, so the unlock-screen check in ShowSkinDemo runs
            // first.
            ShowSkinDemo();
            int suitid = int.Parse(MyinfoData.gameData._VideoSuitConfigure[genVideoSkinId].suitid);
            Debug.LogError("suitid = " + suitid);
            SkinSuitConfigure suit_cfg = MyinfoData.gameData._SkinSuitConfigure[suitid - 1];
            int headid = int.Parse(suit_cfg.head);
            if (suit_cfg.isdynamic == "0")
            {
                videoHead.sprite = GetHeadSkinSprite(headid);
            }
            else
            {
                isvideodynamic = true;
                if (coroutineVideoDynamic != null)
                {
                    StopCoroutine(coroutineVideoDynamic);
                }
                switch (headid)
                {
                    case 1:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead5));
                        break;
                    case 2:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead6));
                        break;
                    case 3:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead7));
                        break;
                    case 4:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead8));
                        break;
                    case 5:
                        coroutineVideoDynamic = StartCoroutine(AnimVideoDynamic(videoHead, vipHead9));
                        break;
                }
            }
        }
        else
        {
            HideSkinDemo();
            GA_Ctrl.GA_EVENT("ShouYe", "shipinover");
        }
    }


    /// <summary>
    /// Changes the menu only for the novice flow: show true makes it visible and clickable, false
    /// hides it and blocks input.
    /// </summary>
    void ActionEndlessBtn(bool novice, bool show)
    {
        if (novice)
        {
            canvasGroup.alpha = show ? 1 : 0;
            canvasGroup.blocksRaycasts = show;
            canvasGroup.interactable = show;
        }
    }
    /// <summary>
    /// Hides the background Bg 3 seconds after the coroutine starts.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
        Bg.alpha = 0f;
    }

    /// <summary>
    /// Removes this menu's handlers from the shared events. The evtNoAdsRestore lambda was never
    /// stored, so that event is cleared of all its listeners instead.
    /// </summary>
    private void OnDestroy()
    {
        GameEvent.evtGameCtrl.RemoveListener(GameCtrlEventListener);        //游戏状态切换通知事件
        UIEvent.evtBeginbtn.RemoveListener(ActionEndlessBtn);   //触发Begin按钮的显示
        UIEvent.evtNoAdsRestore.RemoveAllListeners();
        GameEvent.evtUnlockSerialCtrl.RemoveListener(UnlockedSerialDaysTask);
    }

    /// <summary>
    /// Closes the settings panel only when it is open; otherwise it does nothing.
    /// </summary>
    void TakeBackSetting()
    {
        if (isSettingOut)
        {
            isSettingOut = !isSettingOut;
            ChangeSettingPanelMode();
        }
    }

    
    /// <summary>
    /// Hides the menu when a game starts. On entering the main UI it shows the menu, prepares the
    /// skin demo, checks for unlocks, shows the banner and refreshes the head image.
    /// </summary>
    private void GameCtrlEventListener(GameStatusType type)
    {
        if (type == GameStatusType.startGame)
        {
            canvasGroup.alpha = 0f;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;
            TakeBackSetting();
            Debug.Log("UpdateSkinDemoPanel startGame");
        }
        else if (type == GameStatusType.gotoMainUI || type == GameStatusType.firstGotoMainUI)
        {
            canvasGroup.alpha = 1f;
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = true;
            // A popup alpha of 0 means the offline popup is not showing; when it is showing,
            // HideOfflineCg picks the demo skin later, so it is not rolled here.
            if (offlineCg.alpha == 0f)
            {
                genVideoSkinId = MyinfoData.GetSkinDemoRandom();
                Debug.LogError("skindemo genVideoSkinId = " + genVideoSkinId);
                // Called by name after 0.1 s; renaming UpdateSkinDemoPanel would break this call
                // without a compile error.
                Invoke("UpdateSkinDemoPanel", 0.1f);
            }
            if (GameCtrl.instance.NewUnlockList.Count > 0)
            {
                videoSkinItem.HidePs();
                GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoSkinUnlock);
            }
          
            if (isfirstenter)
            {
                // Started by name for the same reason, so renaming ShowBanner would break it.
                StartCoroutine("ShowBanner");
                isfirstenter = false;
            }
            else
            {
                AdMgr.Instance.ShowBanner();
            }
            // Another by-name delayed call, here for the head image of the selected suit.
            Invoke("UpdateSkinHeadImage",0.1f);
        }
    }

    public void UpdateSkinHeadImage()
    {
      // Reapplies the stored suit index; it is called when the main UI is entered.
      int curSelSkinIndex  =   GlobalPersistanceData.Instance.CurSelSuit.Value;
        CurSelSuitChanged(curSelSkinIndex);
    }

    /// <summary>
    /// Linear search for the sprite whose name equals the id in decimal, so id 7 matches a sprite
    /// named "7". With no match, the new Sprite created at the top is returned. The other three
    /// lookups below work the same way on their own lists.
    /// </summary>
    public Sprite GetPathEffectSprite(int id)
    {
        Sprite sprite = new Sprite();
        for (int i = 0; i < pathEffectSprits.Count; i++)
        {

            if (pathEffectSprits[i].name == id.ToString())
            {
                sprite = pathEffectSprits[i];
                break;
            }
        }
        return sprite;
    }

    public void GenerateDefautSkinRandomIndex()
    {
        // Random.Next(max) returns 0 to max - 1, a valid index when the array has entries; with 3
        // default suits the result is 0, 1 or 2.
        int max = MyinfoData.gameData._DefaultSuitConfigure.Length;
        System.Random ran = new System.Random();
        curGenerateDefaultSkin = ran.Next(max);
    }

    public Sprite GetHeadSkinSprite(int id)
    {

        Sprite sprite = new Sprite();
        for (int i = 0; i < headSkinSprits.Count; i++)
        {

            if (headSkinSprits[i].name == id.ToString())
            {
                sprite = headSkinSprits[i];
                break;
            }
        }
        return sprite;
    }

    public Sprite GetAreaSkinsprite(int id)
    {
        Sprite sprite = new Sprite();
        for (int i = 0; i < areaSkinSprits.Count; i++)
        {
            if (areaSkinSprits[i].name == id.ToString())
            {
                sprite = areaSkinSprits[i];
                break;
            }
        }
        return sprite;
    }
    public Sprite GetPathColorsprite(int id)
    {
        Sprite sprite = new Sprite();
        for (int i = 0; i < pathColorSprites.Count; i++)
        {
            if (pathColorSprites[i].name == id.ToString())
            {
                sprite = pathColorSprites[i];
                break;
            }
        }
        return sprite;
    }

    public Sprite GetVipLandSprite(int id)
    {
        // Land ids are 1-based, so id 1 returns vipLand[0].
        return vipLand[id - 1];
    }
    /// <summary>
    /// Applies a selected-suit index: -1 means the default suit; otherwise the index selects a task
    /// id from UnlockTaskList. Task ids 1 to TaskCount refer to _TaskSuitConfigure and higher ids
    /// to _VideoSuitConfigure. It sets the head image and stores the current head, land,
    /// path-colour and path-effect IDs.
    /// </summary>
    public void CurSelSuitChanged(int value)
    {
        // The previous head animation is stopped and isvip cleared before a new one can start.
        StopCoroutine("AnimSpriteSwitch");
        if(cortoutineCurSkinHead!=null)
        {
            StopCoroutine(cortoutineCurSkinHead);
        }
        isvip = false;
        if (value == -1)//表示采用默认装扮
        {
            isvip = false;
            DefaultSuitConfigure cfg = MyinfoData.gameData._DefaultSuitConfigure[curGenerateDefaultSkin];
            curSkinHeadImage.sprite = GetHeadSkinSprite(int.Parse(cfg.head));
            GlobalPersistanceData.SetCurrentHeadID(int.Parse(cfg.head));
            GlobalPersistanceData.SetCurrentAreaID(int.Parse(cfg.land));
            GlobalPersistanceData.SetCurrentPathColor(int.Parse(cfg.pathcolor));
            // -1 is stored as the path id for the default suit.
            GlobalPersistanceData.SetCurrentPathID(-1);//Indicate there is no effect
            
        }
        else
        {
            // An index at or past the end of the list leaves the image and stored IDs as they
            // were; the earlier animation has still been stopped.
            if (GlobalPersistanceData.Instance.UnlockTaskList.Count > value)
            {
                int taskId = GlobalPersistanceData.Instance.UnlockTaskList[value];
                int TaskCount = MyinfoData.gameData._TaskSuitConfigure.Length;
                // Example with TaskCount 10: task id 4 reads _TaskSuitConfigure[3], while task id
                // 12 falls to the else branch and reads _VideoSuitConfigure[1].
                if (taskId <= TaskCount)
                {
                    int dynamicId = int.Parse(MyinfoData.gameData._TaskSuitConfigure[taskId - 1].dynamicid);
                    // A nonzero dynamic id from 1 to 4 animates vipHead1 to vipHead4. This branch
                    // sets no current head, land or path IDs; only the static branch below does.
                    if (dynamicId != 0)
                    {
                        isvip = true;
                        switch (dynamicId)
                        {
                            case 1:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead1));
                                break;
                            case 2:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead2));
                                break;
                            case 3:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead3));
                                break;
                            case 4:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead4));
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        isvip = false;
                        int curSelSkinId = int.Parse(MyinfoData.gameData._TaskSuitConfigure[taskId - 1].suitid);
                        SkinSuitConfigure cfg = MyinfoData.gameData._SkinSuitConfigure[curSelSkinId - 1];
                        curSkinHeadImage.sprite = GetHeadSkinSprite(int.Parse(cfg.head));
                        GlobalPersistanceData.SetCurrentHeadID(int.Parse(cfg.head));
                        GlobalPersistanceData.SetCurrentAreaID(int.Parse(cfg.land));
                        GlobalPersistanceData.SetCurrentPathColor(int.Parse(cfg.pathcolor));
                        GlobalPersistanceData.SetCurrentPathID(int.Parse(cfg.effectid));
                    }
                }
                else
                {
                    isvip = false;
                    // Video suit ids start right after the task suits, hence taskId - 1 -
                    // TaskCount.
                    int curSelSkinId = int.Parse(MyinfoData.gameData._VideoSuitConfigure[taskId - 1 - TaskCount].suitid);
                    SkinSuitConfigure cfg = MyinfoData.gameData._SkinSuitConfigure[curSelSkinId - 1];
                    int headid = int.Parse(cfg.head);
                    // An animated video suit maps head id 1 to 5 onto vipHead5 to vipHead9. In
                    // this branch the current IDs are stored whether the head is animated or
                    // static.
                    if (cfg.isdynamic == "0")
                    {
                        curSkinHeadImage.sprite = GetHeadSkinSprite(headid);
                    }
                    else
                    {
                        isvip = true;
                        switch (headid)
                        {
                            case 1:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead5));
                                break;
                            case 2:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead6));
                                break;
                            case 3:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead7));
                                break;
                            case 4:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead8));
                                break;
                            case 5:
                                cortoutineCurSkinHead = StartCoroutine(AnimSpriteSwitch(curSkinHeadImage, vipHead9));
                                break;
                            default:
                                break;
                        }
                    }
                    GlobalPersistanceData.SetCurrentHeadID(int.Parse(cfg.head));
                    GlobalPersistanceData.SetCurrentAreaID(int.Parse(cfg.land));
                    GlobalPersistanceData.SetCurrentPathColor(int.Parse(cfg.pathcolor));
                    GlobalPersistanceData.SetCurrentPathID(int.Parse(cfg.effectid));
                }
            }
        }
    }

    /// <summary>
    /// Cycles the given sprites on the image, holding each one for three frames, until
    /// isvideodynamic is cleared. The index is advanced before the first draw, so with 3 sprites
    /// the order is 1, 2, 0, 1 and so on, and a single sprite stays on entry 0.
    /// </summary>
    IEnumerator AnimVideoDynamic(Image image, List<Sprite> list)
    {
        int index = 0;
        while (isvideodynamic)
        {
            if (index >= list.Count - 1)
            {
                index = 0;
            }
            else
            {
                index++;
            }
            image.sprite = list[index];
            yield return null;
            yield return null;
            yield return null;
        }
    }


    /// <summary>
    /// Works like AnimVideoDynamic but loops while isvip is true, and ends at once when isPlayAnim
    /// is false.
    /// </summary>
    IEnumerator AnimSpriteSwitch(Image image, List<Sprite> list)
    {
        int index = 0;
        while (isvip)
        {
            if (!isPlayAnim)
            {
                yield break;
            }
            if (index >= list.Count - 1)
            {
                index = 0;
            }
            else
            {
                index++;
            }
            image.sprite = list[index];
            yield return null;
            yield return null;
            yield return null;
        }
    }

}
