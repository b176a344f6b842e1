/*
 * Fetches a JSON ad configuration from a server at startup, keeps its values in static properties,
 * then sets up MoPub ad units and decides when banner, interstitial and rewarded ads may be shown.
 * Awake runs once for the surviving instance. It sets defaults, records the install time and the
 * stored country, and adds the country to the request URL before calling GetServerConfig.
 * GetServerConfig waits until the network is reachable, and LoadProcess then parses the response.
 * Whether or not parsing succeeds, LoadProcess ends in adInit, which starts the SDK and requests
 * ad units two seconds later. The show and CanShow methods compare seconds elapsed since install
 * and since the last interstitial against the configured values.
 */
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;


public class AdMgr : MonoBehaviour
{

    /// <summary>
    /// Starts as upltv, but InitHwAds overwrites it with mopub once the server request has
    /// finished.
    /// </summary>
    public static AdChannel adChannel = AdChannel.upltv;

    /// <summary>
    /// Names the nested JSON object that holds most of the settings below; the country key is read
    /// from the root of the response instead.
    /// </summary>
    private static string App_Config_KEY = "conf";
    private static string NewUserNoAdTimeKey = "noadtime";
    private static string NewUserNoAdDayTimeKey = "noadday";
    private static string InterAdsInteralKey = "interadsinteral";//非激励视频插屏时间间隔
    private static string InterAdsCountKey = "interadscount";//非激励视频插屏局数间隔
    private static string Gift_TimeKey = "gift_time"; //游戏启动到显示礼包的时间间隔
    private static string AdBreak_Key = "AdBreak";
    private static string AdBreakTime_Key = "AdBreak_time";
    private static string GetBanner_Key = "Banner_Switch";
    private static string BannerStartShow_Key = "banneradsinteral";//安装到banner展示的时间
    private static string NoAdsInterval_Key = "hwnoadsinterval"; //访问广告请求的间隔
    private static string HoldSize_Key = "holdSize";
    private static string Subscribe_switch_Key = "subscribe_switch"; //订阅开关
    private static string lastVedioWatchDis_key = "lastVideoWatchDis"; //最近一次看视频距离现在的时间间隔秒
    private static string interChangeToVedioTimes_key = "interChangeToVideoIntervalTime";
    private static string OfflineRV_Switch_key = "OfflineRV_Switch"; //离线激励开关
    private static string RVRemoveInter_Switch_key = "RVRemoveInter_Switch"; //激励移除广告开关
    private static string HwCountryCode_Key = "country";

    private static string upltv_cn_on_key = "upltv_cn_on";
    private static string upltv_us_on_key = "upltv_us_on";
    private static string upltv_switch_on_key = "upltv_switch_on";

    private static string gameflow_Switch_key = "gameflowSwitch"; //判断流量
    private static string gameMode_Switch_key = "gameModeSwitch"; //判断新手教学模式
    private static string GA_Flow_Switch_key = "Flow_Switch_Self";//是否上报自己的埋点
    
    /// <summary>
    /// Each unit array holds one entry. All entries are passed to the MoPub plugin loaders, but
    /// only index 0 is used when requesting or initializing.
    /// </summary>
    private readonly string[] _bannerAdUnits = {
        Config_Android.BANNER_ID_MOPUB,
    };
    
    private readonly string[] _interstitialAdUnits = {
        Config_Android.INTER_ID_MOPUB,
    };
    
    private readonly string[] _rewardedVideoAdUnits = {
        Config_Android.REWARD_ID_MOPUB,
    };
    
    public int Hw_First_Start;
    
    /// <summary>
    /// Set by the first Awake; any later AdMgr copy destroys its own GameObject, so this always
    /// refers to the surviving instance.
    /// </summary>
    [HideInInspector]
    public static AdMgr Instance;


    public static int HoldSize;
    public static int Subscribe_switch;

    /// <summary>
    /// These statics keep their defaults (0 unless Awake sets another) until LoadProcess assigns
    /// them from the server response.
    /// </summary>
    public static int NewUserNoAdTime { get; private set; }

    public static int NewUserNoAdDayTime { get; private set; }

    public static int InterAdsInteral { get; private set; }

    public static int InterAdsCount { get; private set; }

    public static int Gift_Time { get; private set; }

    public static int AdBreak_Switch { get; private set; }

    public static float AdBreak_Time { get; private set; }

    /// <summary>
    /// With the default 0, banners stay off until the server sends Banner_Switch = 1.
    /// </summary>
    public static int GetBanner { get; private set; } = 0;

    public static int BannerStartShow { get; private set; }

    public static int NoAdsInterval { get; private set; }

    public static float lastVideoWatchDis { get; private set; }

    public static int interChangeToVideoTimes { get; private set; }

    private string upltv_inter_id;
    private string upltv_reward_id;
    private string upltv_banner_id;



    public static int upltv_cn_on { get; private set; }

    public static int upltv_us_on { get; private set; }
    
    public static int upltv_switch_on { get; private set; }

    public static int RVRemoveInter_Switch { get; private set; }

    public static int OfflineRV_Switch { get; private set; }


    public static int Gameflow_Switch { get; private set; }

    public static int GameMode_Switch { get; private set; }

    public static int GA_Flow_Switch { get; private set; }

    string url;
    
    /// <summary>
    /// "-1" is sent to the server when no country has been stored by an earlier successful config
    /// load.
    /// </summary>
    private string hwCountryCode = "-1";
    private Action<bool> adPlayClosedCallBack;

    /// <summary>
    /// Starting at 0 means the first check measures against the whole Unix time, so both interval
    /// tests pass for the first interstitial.
    /// </summary>
    private double lastShowAdTime = 0;
    /// <summary>
    /// Counts games since the last interstitial; setGameCount increments it and setLastShowAdTime
    /// resets it.
    /// </summary>
    private int playedGameCount = 0;

    private DateTime startTime;

    void Awake()
    {
        // Keeps a single instance alive across scene loads.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
        
        startTime = DateTime.Now;

        GetBanner = 0;
        if (PlayerPrefs.HasKey("Hw_CountryCode"))
        {
            hwCountryCode = PlayerPrefs.GetString("Hw_CountryCode");
        }
        else
        {
            hwCountryCode = "-1"; //默认
        }

        // The install time is written only on the first launch, as Unix seconds in string form;
        // the install-age checks later parse it with long.Parse.
        if (!PlayerPrefs.HasKey("HW_InstallTime"))
        {
            PlayerPrefs.SetString("HW_InstallTime", GetSecondsByCurrentTime().ToString());
        } else
        {
            Debug.Log("HW_InstallTime :" + PlayerPrefs.GetString("HW_InstallTime"));
        }


        if (PlayerPrefs.HasKey("Hw_CountryCode"))
        {  
            Debug.Log("Hw_CountryCode :" +  PlayerPrefs.GetString("Hw_CountryCode"));
            hwCountryCode = PlayerPrefs.GetString("Hw_CountryCode");
        }
        else
        {
            hwCountryCode = "-1"; //默认
        }

        Hw_First_Start = ToolsUtil.GetSecondsByCurrentTime();
        PlayerPrefs.SetInt("Hw_Current_Awake",1);

        // Fallback values that stay in effect if the config request fails before these fields are
        // reassigned.
        lastVideoWatchDis = 3;
        interChangeToVideoTimes = 0;

        upltv_switch_on = 1;
        RVRemoveInter_Switch = 0;

        OfflineRV_Switch = 1;

        Gameflow_Switch = 1;

        GameMode_Switch = 0;

        GA_Flow_Switch = 1;

        url = Config_Android.SERVER_URL;


        upltv_inter_id = Config_Android.UPLTV_INTER_ID;
        upltv_reward_id = Config_Android.UPLTV_REWARD_ID;
        upltv_banner_id = Config_Android.UPLTV_BANNER_ID;


        // The country stored by the previous session goes into this request; a country received
        // now only affects the next launch's URL.
        url = url + "&country=" + hwCountryCode;
        // InterChangeToVedio is initialized right after the request starts, without waiting for
        // the config to arrive.
        GetServerConfig();
        InterChangeToVedio.Instace.Init();
    }

    public void GetServerConfig()
    {
        // While offline, this method reschedules itself by name every 10 seconds, and nothing else
        // in the ad setup runs until then.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("网络不可用，等待10秒");
            Invoke("GetServerConfig", 10);
            return;
        }
        else
        {
            AnalyticsCtrl.PostEvent("Hw_AD","Internet_ok","Begin");
        }
        StartCoroutine(LoadProcess(url));
    }

    IEnumerator LoadProcess(string url)
    {
        Debug.Log("请求服务器信息:" + url);
        WWW newUrl = new WWW(url);
        // The coroutine resumes only after the request has completed.
        yield return newUrl;

        //得到网页中HTML的内容
        string configStr = newUrl.text;
        newUrl.Dispose();

        Debug.Log("AD Config content:" + configStr);
        
        try
        {
            JSONNode configJson = JSONNode.Parse(configStr);
            
            JSONNode appConfig = configJson[App_Config_KEY];

            NewUserNoAdTime = appConfig[NewUserNoAdTimeKey].AsInt;
            NewUserNoAdDayTime = appConfig[NewUserNoAdDayTimeKey].AsInt;
            InterAdsInteral = appConfig[InterAdsInteralKey].AsInt;
            InterAdsCount = appConfig[InterAdsCountKey].AsInt;
            Gift_Time = appConfig[Gift_TimeKey].AsInt;
            AdBreak_Switch = appConfig[AdBreak_Key].AsInt;
            AdBreak_Time = appConfig[AdBreakTime_Key].AsFloat;
            GetBanner = appConfig[GetBanner_Key].AsInt;
            BannerStartShow = appConfig[BannerStartShow_Key].AsInt;
            NoAdsInterval = appConfig[NoAdsInterval_Key].AsInt;
            HoldSize = appConfig[HoldSize_Key].AsInt;
            Subscribe_switch = appConfig[Subscribe_switch_Key].AsInt;
            lastVideoWatchDis = appConfig[lastVedioWatchDis_key].AsFloat;
            interChangeToVideoTimes = appConfig[interChangeToVedioTimes_key].AsInt;
            upltv_switch_on = appConfig[upltv_switch_on_key].AsInt; //upltv开关
            RVRemoveInter_Switch = appConfig[RVRemoveInter_Switch_key].AsInt; //激励视频移除广告开关

            OfflineRV_Switch = appConfig[OfflineRV_Switch_key].AsInt;
            // Also saved to PlayerPrefs so this switch can be read outside this class.
            PlayerPrefs.SetInt("OfflineRV_Switch", OfflineRV_Switch);

            Gameflow_Switch = appConfig[gameflow_Switch_key].AsInt; //判断流量
            
            GameMode_Switch = appConfig[gameMode_Switch_key].AsInt; //判断新手教学模式

            GA_Flow_Switch = appConfig[GA_Flow_Switch_key].AsInt;

            JSONNode countryCode = configJson[HwCountryCode_Key];

            // The JSONNode is converted to a string for the empty check. ToString on a SimpleJSON
            // string node keeps the surrounding quotes, which is why they are stripped before
            // storing.
            if (!string.IsNullOrEmpty(countryCode))
            {
                PlayerPrefs.SetString("Hw_CountryCode", countryCode.ToString().Replace("\"",  string.Empty));
                hwCountryCode = PlayerPrefs.GetString("Hw_CountryCode");
            }


            AnalyticsCtrl.PostEvent("Hw_AD", "Server_success", "Begin");
           
            Debug.Log("jsonCountryCode:" + countryCode + " InterAdsCount:" + InterAdsCount + " NewUserNoAdTime:" + NewUserNoAdTime + " NewUserNoAdDayTime:" + NewUserNoAdDayTime + " InterAdsInteral:" + InterAdsInteral+" Gift_Time:"+Gift_Time);
        }
        catch (Exception e)
        {
            // Fields assigned before the failing line keep their new values; later ones keep their
            // earlier values.
            AnalyticsCtrl.PostEvent("Hw_AD", "Server_failed", "Begin");
            Debug.LogError("Server Error:"+ e.Message);
        }

        finally
        {
            // Running in finally means the ads are initialized even when the response is missing
            // or malformed.
            adInit();
        }
    }

    void adInit()
    {
         InitHwAds();
        
        // GameMode_Switch 0, also the Awake default, selects tutorial; any other value selects
        // peace.
        GlobalPersistanceData.SetCurrentGameModel(GameMode_Switch == 0 ? GameModel.tutorial : GameModel.peace);


    }


    void InitHwAds()
    {
        adChannel = AdChannel.mopub;
        string adUnit = _rewardedVideoAdUnits[0];
        // The SDK is initialized with the rewarded-video unit id.
        MoPubAndroid.InitializeSdk(adUnit);
        MoPubAndroid.LoadBannerPluginsForAdUnits(_bannerAdUnits);
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(_interstitialAdUnits);
        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(_rewardedVideoAdUnits);

        // Started by name, so the string must match the coroutine method name.
        StartCoroutine("requesetAds");

        bool on = Subscribe_switch == 1;
        // Tells listeners whether the server enabled subscriptions (value 1).
        UIEvent.evtSubscribeSwitch.Invoke(on);
        return;
    }

    IEnumerator requesetAds()
    {

        // Waits two seconds after SDK initialization before setting any ad units.
        yield return new WaitForSeconds(2f);
        startRequestAd();


    }


    void startRequestAd()
    {
        Debug.Log("start request ad");

        // Banner and interstitial units are skipped for players with Hw_NoAds = 1; the rewarded
        // unit below is set in every case.
        if (PlayerPrefs.GetInt("Hw_NoAds") != 1){ //不移除广告

            if (GetBanner == 1)
            {
                Debug.LogError("requeset banner ads");
                HwAdsCtrl.SetAdUnit(HwConstClass.AdUnitType.Banner, _bannerAdUnits[0]);
            }

            // The interstitial unit is set only after a whole number of days since install; for
            // example, NewUserNoAdDayTime = 2 requires 172800 seconds.
            if ((GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("HW_InstallTime"))) >= NewUserNoAdDayTime * 24 * 3600)
            {
                Debug.LogError("requeset interstitial ads");
                HwAdsCtrl.SetAdUnit(HwConstClass.AdUnitType.Interstitial, _interstitialAdUnits[0]);
            }


        }

        HwAdsCtrl.SetAdUnit(HwConstClass.AdUnitType.RewardedVideo, _rewardedVideoAdUnits[0]);


    }

    //显示banner广告
    public void ShowBanner()
    {
        Debug.LogError("ShowBanner");
        // Unlike the overload below, this one does not wait for BannerStartShow seconds after
        // install.
        if (GetBanner == 0)
        {
            return;
        }

        if (PlayerPrefs.GetInt("Hw_NoAds",0) == 1)
        {
            return;
        }

        HwAdsCtrl.ShowBanner(null);
     
    }

    /// <summary>
    /// 首页展示banner
    /// </summary>
    /// <param name="bannerAction"></param>
    public void ShowBanner(Action bannerAction)
    {
        // Banner needs three things: the server switch on, no Hw_NoAds purchase, and at least
        // BannerStartShow seconds since install.
        if (GetBanner != 0 && PlayerPrefs.GetInt("Hw_NoAds",0) != 1 && (GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("HW_InstallTime"))) >= BannerStartShow)
        {
         
            HwAdsCtrl.ShowBanner(bannerAction);
            
        }

    }

    public void HideBanner()
    {

        HwAdsCtrl.HideBanner();
    }

    public void ShowRealInterstitial(Action<bool> action)
    {
       
        ShowMopubInterstitial(action);
    }

    /// <summary>
    /// Called once per finished game so that the game-count rule in CanShowInterAd can trigger.
    /// </summary>
    public void setGameCount()
    {
        playedGameCount++;
    }

    public bool CanShowInterAd()
    {

        bool show = false;

        // A purchase, an interstitial that is not loaded yet, or an active subscription rules out
        // the ad before any timing checks.
        if (PlayerPrefs.GetInt("Hw_NoAds") == 1 || !IsInterStitialAdLoaded || GlobalPersistanceData.Instance.IsSubscribeOpen.Value > 0)
        {
            return false;
        }

        //安装时间大于配置时间
        Debug.Log("inters NewUserNoAdTime = " + NewUserNoAdTime + ",NewUserNoAdDayTime = " + NewUserNoAdDayTime);

        // Both install-age limits must be met, so the larger one decides. With NewUserNoAdTime =
        // 600 and NewUserNoAdDayTime = 1, 86400 seconds are needed.
        if ((GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("HW_InstallTime"))) >= NewUserNoAdTime && (GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("HW_InstallTime"))) >= NewUserNoAdDayTime * 24 * 3600)
        {
   
            Debug.Log("inters 安装时间" + long.Parse(PlayerPrefs.GetString("HW_InstallTime")) + "当前时间" + GetSecondsByCurrentTime() + "配置时间" + NewUserNoAdTime);
            Debug.Log("inters lastShowAdTime = " + lastShowAdTime + ",NoAdsInterval = " + NoAdsInterval );
            Debug.Log("inters InterAdsInteral = " + InterAdsInteral + ",InterAdsCount = " + InterAdsCount + ",playedGameCount = " + playedGameCount);
            // NoAdsInterval is a hard minimum gap. After it, either InterAdsInteral seconds or
            // InterAdsCount games are enough. With 30, 120 and 3, an ad 60 seconds after the last
            // one passes with 3 games but not with 2; InterAdsCount = 0 turns off the game rule.
            if ((GetSecondsByCurrentTime() - lastShowAdTime < NoAdsInterval))
            {
                Debug.Log("inters current less than " + NoAdsInterval + " no show interstitial");
            }
            else if ((GetSecondsByCurrentTime() - lastShowAdTime >= InterAdsInteral) || (InterAdsCount > 0 && playedGameCount >= InterAdsCount))
            {
              
                Debug.Log("inters 配置时间" + InterAdsInteral);

                // Only reports network state to analytics; it does not change the result.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    GA_Ctrl.GA_EVENT("networkInter", "false", IsInterStitialAdLoaded);
                }
                else
                {
                    GA_Ctrl.GA_EVENT("networkInter", "true", IsInterStitialAdLoaded);
                }
              
                show = true;
            }
            else
            {
                Debug.Log("inters 间隔时间" + (GetSecondsByCurrentTime() - lastShowAdTime));
            }
        }

        // Nothing here records a showing; lastShowAdTime changes only through setLastShowAdTime,
        // and playedGameCount is cleared only there.
        return show;
    }

    public void ShowInterstitialChange(Action<bool> interAction)
    {
        InterChangeToVedio.Instace.ShowInter(interAction);
    }


    public void ShowMopubInterstitial(Action<bool> action)
    {
        AnalyticsCtrl.PostEvent("Hw_AD_Mopub", "Interstitial", "Show");
        HwAdsCtrl.ShowInterstitial(action);

    }

    /// <summary>
    /// This overload skips the subscription check and passes no completion callback.
    /// </summary>
    public void ShowReward()
    {
        HwAdsCtrl.ShowRewardedVideo(null);
        UpdateVideoData();
    }

    /// <summary>
    /// Counts a watch and saves it when the video is requested, without waiting for its result.
    /// </summary>
    public void UpdateVideoData()
    {
        InterChangeToVedio.Instace.todayWatchVedio++;
        ES2.Save(InterChangeToVedio.Instace.todayWatchVedio, "todayWatchVedio");
        InterChangeToVedio.Instace.lastPlayVedioTime = DateTime.Now;
        ES2.Save(InterChangeToVedio.Instace.lastPlayVedioTime, "lastPlayVedioTime");
    }

    /// <summary>
    /// 观看激励视频广告
    /// </summary>
    /// <param name="rewardAction">The reward action.</param>
    public void ShowReward(Action<bool> rewardAction)
    {
        // Subscribers get the reward at once, with no ad shown and no watch counted.
        if (GlobalPersistanceData.Instance.IsSubscribeOpen.Value == 1)
        {
            rewardAction?.Invoke(true);
            return;
        }
        Debug.Log("upltv country NOT CN");
        HwAdsCtrl.ShowRewardedVideo(rewardAction);
        UpdateVideoData();
    }


    public bool IsInterStitialAdLoaded
    {
        get
        {
            return HwAdsCtrl.IsInterstitialAvailable();
        }
    }

    public bool IsRewardVideoAdLoaded
    {
        get
        {
            return HwAdsCtrl.IsRewardedVideoAvailable();
        }
    }

    /// <summary>
    /// Unix seconds in UTC, the same scale as the stored HW_InstallTime.
    /// </summary>
    public static long GetSecondsByCurrentTime()
    {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return (int)(DateTime.UtcNow - epoch).TotalSeconds;
    }

    public void setLastShowAdTime()
    {

        // Resetting both values restarts the time and game-count rules used by CanShowInterAd.
        playedGameCount = 0;
        lastShowAdTime = GetSecondsByCurrentTime();
    }

    /// <summary>
    /// True once guideComment has stored the key, whatever its value.
    /// </summary>
    public bool isComment { get => PlayerPrefs.HasKey("HaoPing"); }

    public void guideComment()
    {
        PlayerPrefs.SetString("HaoPing", "0");
        // Opens the store listing page for the app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hexsnake");
    }

    public void OnApplicationQuit()
    {
        // Lets InterChangeToVedio handle the game closing when the application quits.
        InterChangeToVedio.Instace.CloseGame();
    }

  
    private void OnApplicationPause(bool pause)
    {
    }
}
