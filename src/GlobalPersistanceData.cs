/*
 * Holds the game's persistent player state in one lazily created component that survives scene
 * changes. That state covers settings, counters, mission progress, sign-in rewards, coins, eggs,
 * achievements and skins. Most values live in a UniRx ReactiveProperty or a list so other code can
 * subscribe, and most static setters assign the new value and then save it through ES2 under a
 * string key. Init runs once from the Instance getter and loads every key, or builds a default
 * from the MyinfoData config tables. Its steps depend on order: skin lists before owned-ID lists
 * and egg quality pools, and purchased eggs before the egg list. Init also listens to
 * GameEvent.evtGameCtrl to track game-or-menu state and to start the endless-mode minute timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
using UnityEngine.Events;
using DG.Tweening;
public class GlobalPersistanceData : MonoBehaviour
{
    #region 生成单例
    /// <summary>
    /// Backing field for the singleton. It is assigned before Init runs, so static helpers called
    /// from inside Init that go through Instance get this object instead of building a second one.
    /// </summary>
    private static GlobalPersistanceData _instance = null;
    /// <summary>
    /// On first access, creates a GameObject, adds this component, runs Init and marks the object
    /// DontDestroyOnLoad so it outlives scene loads. Unity's overloaded == also reports a destroyed
    /// component as null, so if the object is ever destroyed, the next access builds and
    /// re-initialises a new one from saved data.
    /// </summary>
    public static GlobalPersistanceData Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject single = new GameObject("GlobalPersistanceData");
                _instance = single.AddComponent<GlobalPersistanceData>();
                // Must come after _instance is set. Init calls SetAudioValue and GetHeadSkin,
                // which read Instance; while _instance is still null those calls would re-enter
                // this getter and create another object.
                _instance.Init();
                // DontDestroyOnLoad is applied to the GameObject, so the component and all state
                // held in its fields persist across scene changes.
                DontDestroyOnLoad(single);
            }
            return _instance;
        }
    }
    #endregion

    #region 排行榜相关
    private static GameObject _RankUIs;
    /// <summary>
    /// Lazily creates an empty root object named RankUIs. It is not marked DontDestroyOnLoad, so it
    /// is destroyed with its scene; Unity's null check then succeeds and the next access creates a
    /// fresh one.
    /// </summary>
    public static GameObject RankUIs
    {
        get
        {
            if (_RankUIs == null)
            {
                GameObject rankUIs = new GameObject("RankUIs");
                _RankUIs = rankUIs;
            }
            return _RankUIs;
        }
    }
    #endregion

    #region 计数计时相关
    /// <summary>
    /// Whole minutes survived in the current endless run, rewritten every frame by EndlessTimeStart
    /// and reset to 0 when a new run starts.
    /// </summary>
    public int EndlessLiveTime = 0;
    /// <summary>
    /// Loop flag for EndlessTimeStart: the coroutine keeps running while this is true and ends on
    /// the first frame it sees false.
    /// </summary>
    public bool IsEndlessTimeStart = false;
    /// <summary>
    /// Raises the flag before starting the coroutine, because the coroutine exits on the first
    /// frame it finds the flag false. Called by the evtGameCtrl listener in Init when startGame
    /// arrives in Endless mode.
    /// </summary>
    public void StartEndlessTime()
    {
        IsEndlessTimeStart = true;
        StartCoroutine(EndlessTimeStart());
    }
    /// <summary>
    /// Only clears the flag. EndlessLiveTime keeps its last value until the next StartEndlessTime
    /// resets it to zero.
    /// </summary>
    public void StopEndlessTime()
    {
        IsEndlessTimeStart = false;
    }
    /// <summary>
    /// Accumulates Time.deltaTime seconds and converts them to whole minutes by integer truncation.
    /// For example, after 150 seconds time/60 is 2.5, so EndlessLiveTime is 2. Time.deltaTime
    /// follows Time.timeScale, so a timescale of 0 stops the count. The minute value is still
    /// updated on the frame the stop flag is seen, then the coroutine ends.
    /// </summary>
    IEnumerator EndlessTimeStart()
    {
        float time = 0;
        EndlessLiveTime = 0;
        while (true)
        {
            time += Time.deltaTime;
            EndlessLiveTime = (int)(time / 60);
            if (IsEndlessTimeStart == false)
            {
                yield break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 清除所有存储数据
    /// </summary>
    public static void ClearAll()
    {
        // Deletes each listed ES2 key, then the ES2 default folder, then all PlayerPrefs. Only
        // storage is cleared: the reactive properties and lists on a running instance keep their
        // values, and any later setter call writes its key back.
        ES2.Delete("HandModel");
        ES2.Delete("MissionStatus");
        ES2.Delete("CurrentMission");
        ES2.Delete("MyName");
        ES2.Delete("BestSizePercent");
        ES2.Delete("GameCount_SkipMission");
        ES2.Delete("MissionOrderList");
        ES2.Delete("BestKillCount_mission");
        ES2.Delete("BestSizePercent_mission");
        ES2.Delete("BestRank_mission");
        ES2.Delete("EatSpecificProp");
        ES2.Delete("GameCount_Endless");
        ES2.Delete("GameCount_Battlegrounds");
        ES2.Delete("GameCount_Props");
        ES2.Delete("GameCount_mission");
        ES2.Delete("BestAlive_mission");
        ES2.Delete("GetCoin_mission");
        ES2.Delete("EggCount_mission");
        ES2.Delete("Games_mission");
        ES2.Delete("AccLogin_mission");
        ES2.Delete("GetSkinCount_mission");
        ES2.Delete("SignAwardList");
        ES2.Delete("EggBuyList");
        ES2.Delete("EggList");
        ES2.Delete("EggScore");
        ES2.Delete("AllHeadSkinList");
        ES2.Delete("AllAreaSkinList");
        ES2.Delete("AllPathSkinList");
        ES2.Delete("MyHeadIDList");
        ES2.Delete("MyAreaIDList");
        ES2.Delete("MyPathIDList");
        ES2.Delete("CurrentHeadID");
        ES2.Delete("CurrentAreaID");
        ES2.Delete("CurrentPathID");
        ES2.Delete("GiftGetTime");
        ES2.Delete("GiftPaackageGet");
        ES2.Delete("AudioPlay");
        ES2.Delete("AudioValue");
        ES2.Delete("MyLoginTime");
        ES2.Delete("CurrentPathColor");
        ES2.Delete("IsFirstLogin");
        ES2.Delete("IsSubscribeOpen");
        ES2.Delete("CurrentUnlockList");
        ES2.Delete("TasksProgressList");
        ES2.Delete("CurrentSelectedSuit");
        ES2.Delete("IsMainShowRedDot");
        ES2.DeleteDefaultFolder();
        PlayerPrefs.DeleteAll();
        Debug.LogError("清除成功");
    }
    #endregion


    #region 声明数据
    /// <summary>
    /// Language used by the UI. Init seeds it from the device language unless a saved choice
    /// exists.
    /// </summary>
    public UniRx.ReactiveProperty<Languege> CurrentLanguage { get; private set; }
    /// <summary>
    /// The setters in this class mostly share one pattern. They assign Value, which lets UniRx
    /// notify subscribers when the value differs, then save the result under a key that Init reads
    /// on the next launch.
    /// </summary>
    public static void SetCurrentLanguage(Languege languege)
    {
        Instance.CurrentLanguage.Value = languege;
        ES2.Save(Instance.CurrentLanguage.Value, "CurrentLanguage");
    }
    /// <summary>
    /// Editor context-menu helper that deletes only the firstPlayer key; the in-memory firstPlayer
    /// value is left as it is until the next launch.
    /// </summary>
    [ContextMenu("clear")]
    void clearFirstPlayer()
    {
        ES2.Delete("firstPlayer");
    }
    /// <summary>
    /// Starts as true when no firstPlayer key has been saved; setFirstPlayer changes and saves it.
    /// </summary>
    public UniRx.ReactiveProperty<bool> firstPlayer { get; private set; }
    public static void setFirstPlayer(bool isFirst)
    {
        Instance.firstPlayer.Value = isFirst;
        ES2.Save(Instance.firstPlayer.Value, "firstPlayer");
    }
    /// <summary>
    /// Defaults to true in Init when nothing is saved, as does VibratePlay below.
    /// </summary>
    public UniRx.ReactiveProperty<bool> AudioPlay { get; private set; }
    public static void SetAudioPlay(bool isPlay)
    {
        Instance.AudioPlay.Value = isPlay;
        ES2.Save(Instance.AudioPlay.Value, "AudioPlay");
    }
    public UniRx.ReactiveProperty<bool> VibratePlay { get; private set; }
    public static void SetVibratePlay(bool isPlay)
    {
        Instance.VibratePlay.Value = isPlay;
        ES2.Save(Instance.VibratePlay.Value, "VibratePlay");
    }
    /// <summary>
    /// Float volume. Init loads it and then immediately calls SetAudioValue(0.1f), so each launch
    /// begins at 0.1.
    /// </summary>
    public UniRx.ReactiveProperty<float> AudioValue { get; private set; }
    public static void SetAudioValue(float value)
    {
        Instance.AudioValue.Value = value;
        ES2.Save(Instance.AudioValue.Value, "AudioValue");
    }
    /// <summary>
    /// Saved under the key HandModel; Init falls back to LeftHand when that key is missing.
    /// </summary>
    public UniRx.ReactiveProperty<HandleModel> HandModel { get; private set; }
    public static void SethandModel(HandleModel model)
    {
        Instance.HandModel.Value = model;
        ES2.Save(Instance.HandModel.Value, "HandModel");
    }
    public UniRx.ReactiveProperty<string> MyName { get; private set; }
    public static void SetMyName(string name)
    {
        Instance.MyName.Value = name;
        ES2.Save(Instance.MyName.Value, "MyName");
    }
    public UniRx.ReactiveProperty<float> BestSizePercent_Endless { get; private set; }
    /// <summary>
    /// Keeps a record: only a strictly larger value is stored and saved. With a best of 0.5, a call
    /// with 0.4 or with 0.5 changes nothing, while 0.6 replaces it.
    /// </summary>
    public static void SetBestSizePercent_Endless(float value)
    {
        if (value > Instance.BestSizePercent_Endless.Value)
        {
            Instance.BestSizePercent_Endless.Value = value;
            ES2.Save(Instance.BestSizePercent_Endless.Value, "BestSizePercent_Endless");
        }
    }
    public UniRx.ReactiveProperty<int> BestKillCount { get; private set; }
    /// <summary>
    /// Same higher-only rule as the endless size record. It is persisted under BestKillCountRecord
    /// rather than under the property's name, and Init reads that same key.
    /// </summary>
    public static void SetBestKillCount(int value)
    {
        if (value > Instance.BestKillCount.Value)
        {
            Instance.BestKillCount.Value = value;
            ES2.Save(Instance.BestKillCount.Value, "BestKillCountRecord");
        }
    }
    /// <summary>
    /// 当前处于游戏中还是菜单中
    /// </summary>
    public UniRx.ReactiveProperty<GameOrMenu> CurrentGameStatu;
    /// <summary>
    /// 当前游戏模式 死亡,复活 时变化
    /// </summary>
    public UniRx.ReactiveProperty<GameModel> CurrentGameModel { get; private set; }
    /// <summary>
    /// Not saved. CurrentGameModel and CurrentGameStatuType live only for the session, and Init
    /// always starts them at None and none.
    /// </summary>
    public static void SetCurrentGameModel(GameModel model)
    {
        Instance.CurrentGameModel.Value = model;
    }
    /// <summary>
    /// 游戏状态  开始,死亡,复活 时变化
    /// </summary>
    public UniRx.ReactiveProperty<GameStatusType> CurrentGameStatuType { get; private set; }
    /// <summary>
    /// Also called by the evtGameCtrl listener in Init for most game-state events; like the mode
    /// setter above, it does not persist anything.
    /// </summary>
    public static void SetCurrentGameStatuType(GameStatusType type)
    {
        Instance.CurrentGameStatuType.Value = type;
    }
    /// <summary>
    /// Appends one order to the mission sequence and saves the whole list. SkipMission uses this to
    /// requeue the current mission at the end.
    /// </summary>
    public static void AddMissionOrderList(MissionOrder order)
    {
        Instance.MissionOrderList.Add(order);
        ES2.Save<MissionOrder>(Instance.MissionOrderList, "MissionOrderList");
    }

    /// <summary>
    /// Per-mission progress keyed by the mission's Order string. Each entry holds one completion
    /// flag per config row, plus currentMission, the index of the step being worked on.
    /// </summary>
    public UniRx.ReactiveProperty<MissionStatuDic> MissionStatus { get; private set; }
    /// <summary>
    /// Writes statu into the flag at currentMission, then advances currentMission unless it already
    /// points at the last flag, and saves. Example with three flags: at step 0 the call sets flag 0
    /// and moves to 1; at step 2 it sets flag 2 and stays at 2, so later calls keep rewriting the
    /// last flag. An empty flag list changes nothing, and an unknown mission only logs an error.
    /// </summary>
    public static void SetMissionStatus(string mission, bool statu)
    {
        if (Instance.MissionStatus.Value.missionStatuDic.ContainsKey(mission))
        {
            //当前这个任务没有做完
            if (Instance.MissionStatus.Value.missionStatuDic[mission].currentMission < Instance.MissionStatus.Value.missionStatuDic[mission].statuList.Count)
            {
                Instance.MissionStatus.Value.missionStatuDic[mission].statuList[Instance.MissionStatus.Value.missionStatuDic[mission].currentMission] = statu;
                if (Instance.MissionStatus.Value.missionStatuDic[mission].currentMission < Instance.MissionStatus.Value.missionStatuDic[mission].statuList.Count - 1)
                {
                    Instance.MissionStatus.Value.missionStatuDic[mission].currentMission++;
                }
                ES2.Save(Instance.MissionStatus.Value, "MissionStatus");
            }

        }
        else
        {
            Debug.LogError("没有这任务!!");
        }

    }
    public static void SkipMission()
    {
        // Reads MissionOrderList at CurrentMission, so both must already be loaded and the index
        // in range. Example: with [m1, m2, m3] at index 0, the list becomes [m1, m2, m3, m1] and
        // the index moves to 1.
        MissionOrder missionorder = Instance.MissionOrderList[Instance.CurrentMission.Value];
        AddMissionOrderList(missionorder);
        // Advancing goes through AddCurrentMission, which also saves the index and resets the skip
        // counter to 0.
        AddCurrentMission();
    }
    /// <summary>
    /// Returns the mission's currentMission. For a missing key it logs and returns 0, which callers
    /// cannot tell apart from a mission at step 0.
    /// </summary>
    public static int GetMissionLevel(string mission)
    {
        int level = 0;
        if (Instance.MissionStatus.Value.missionStatuDic.ContainsKey(mission))
        {
            level = Instance.MissionStatus.Value.missionStatuDic[mission].currentMission;
        }
        else
        {
            Debug.LogError("没有这任务!!");
        }
        return level;
    }
    /// <summary>
    /// Returns false both for an unknown mission and for a level past the end of its flag list;
    /// neither case is logged.
    /// </summary>
    public static bool GetMissionStatu(string mission, int level)
    {
        bool statu = false;
        if (Instance.MissionStatus.Value.missionStatuDic.ContainsKey(mission))
        {
            if (level < Instance.MissionStatus.Value.missionStatuDic[mission].statuList.Count)
            {
                statu = Instance.MissionStatus.Value.missionStatuDic[mission].statuList[level];
            }
        }
        return statu;
    }
    /// <summary>
    /// 当前正在进行的任务 下标
    /// </summary>
    public UniRx.ReactiveProperty<int> CurrentMission { get; private set; }
    /// <summary>
    /// Advances only while the index is below the last position of MissionOrderList. With four
    /// orders the index stops at 3, and further calls just log. Each successful advance saves the
    /// index and resets GameCount_SkipMission to 0.
    /// </summary>
    public static void AddCurrentMission(int i=1)
    {
        if (Instance.CurrentMission.Value < Instance.MissionOrderList.Count-1)
        {
            Instance.CurrentMission.Value+=i;
            ES2.Save(Instance.CurrentMission.Value, "CurrentMission");
            SetGameCount_SkipMission(0);
            
        }else
        {
            Debug.LogError("没这么多任务");
        }
    }
    /// <summary>
    /// 单次最高击杀率
    /// </summary>
    public UniRx.ReactiveProperty<int> BestKillCount_mission { get; private set; }
    /// <summary>
    /// Unlike SetBestKillCount, this stores whatever value it is given, lower or higher. The rank,
    /// alive and other mission setters below do the same.
    /// </summary>
    public static void SetBestKillCount_mission(int value)
    {
        Instance.BestKillCount_mission.Value = value;
        ES2.Save(Instance.BestKillCount_mission.Value, "BestKillCount_mission");
    }
    /// <summary>
    /// 单次最高占面量
    /// </summary>
    public UniRx.ReactiveProperty<float> BestSizePercent_mission { get; private set; }
    /// <summary>
    /// Rounds to two decimals before storing and saving, so 0.4567 is kept as 0.46.
    /// </summary>
    public static void SetBestSizePercent_mission(float value)
    {
        Instance.BestSizePercent_mission.Value =(float)Math.Round(value,2);
        ES2.Save(Instance.BestSizePercent_mission.Value, "BestSizePercent_mission");
    }
    /// <summary>
    /// 金币获得量
    /// </summary>
    public UniRx.ReactiveProperty<int> GetCoin_mission { get; private set; }
    public static void SetGetCoin_mission(int value)
    {
        Instance.GetCoin_mission.Value = value;
        ES2.Save(Instance.GetCoin_mission.Value, "GetCoin_mission");
    }
    /// <summary>
    /// SetGetCoin_mission replaces the total and AddGetCoin_mission accumulates onto it; both save
    /// after changing the value.
    /// </summary>
    public static void AddGetCoin_mission(int value)
    {
        Instance.GetCoin_mission.Value += value;
        ES2.Save(Instance.GetCoin_mission.Value, "GetCoin_mission");
    }
    /// <summary>
    /// 排名
    /// </summary>
    public UniRx.ReactiveProperty<int> BestRank_mission { get; private set; }
    /// <summary>
    /// Stored as given. Init uses 30 when nothing is saved, unlike the other mission records, which
    /// start at 0.
    /// </summary>
    public static void SetBestRank_mission(int value)
    {
        Instance.BestRank_mission.Value = value;
        ES2.Save(Instance.BestRank_mission.Value, "BestRank_mission");
    }
    /// <summary>
    /// 吃到特定道具
    /// </summary>
    public UniRx.ReactiveProperty<int> EatSpecificProp { get; private set; }
    /// <summary>
    /// Adds 1 per call unless another amount is passed; SetEatSpecificProp below overwrites the
    /// count instead.
    /// </summary>
    public static void AddEatSpecificProp(int value = 1)
    {
        Instance.EatSpecificProp.Value += value;
        ES2.Save(Instance.EatSpecificProp.Value, "EatSpecificProp");
    }
    public static void SetEatSpecificProp(int value)
    {
        Instance.EatSpecificProp.Value = value;
        ES2.Save(Instance.EatSpecificProp.Value, "EatSpecificProp");
    }
    /// <summary>
    /// 进入Endless游戏次数
    /// </summary>
    public UniRx.ReactiveProperty<int> GameCount_Endless { get; private set; }
    /// <summary>
    /// Each per-mode entry counter adds the given amount, 1 by default, and saves under its own
    /// key.
    /// </summary>
    public static void AddGameCount_Endless(int value = 1)
    {
        Instance.GameCount_Endless.Value += value;
        ES2.Save(Instance.GameCount_Endless.Value, "GameCount_Endless");
    }
    /// <summary>
    /// 进入Battlegrounds游戏次数
    /// </summary>
    public UniRx.ReactiveProperty<int> GameCount_Battlegrounds { get; private set; }
    public static void AddGameCount_Battlegrounds(int value = 1)
    {
        Instance.GameCount_Battlegrounds.Value += value;
        ES2.Save(Instance.GameCount_Battlegrounds.Value, "GameCount_Battlegrounds");
    }
    /// <summary>
    /// 进入道具游戏次数
    /// </summary>
    public UniRx.ReactiveProperty<int> GameCount_Props { get; private set; }
    public static void AddGameCount_Props(int value = 1)
    {
        Instance.GameCount_Props.Value += value;
        ES2.Save(Instance.GameCount_Props.Value, "GameCount_Props");
    }
    /// <summary>
    /// 进入游戏正常模式次数
    /// </summary>
    public UniRx.ReactiveProperty<int> GameCount_mission { get; private set; }
    public static void AddGameCount_mission(int value = 1)
    {
        Instance.GameCount_mission.Value += value;
        ES2.Save(Instance.GameCount_mission.Value, "GameCount_mission");
    }
    /// <summary>
    /// Overwrites the normal-mode counter, for example resetting it to 0, and saves it.
    /// </summary>
    public static void SetGameCount_mission(int value)
    {
        Instance.GameCount_mission.Value = value;
        ES2.Save(Instance.GameCount_mission.Value, "GameCount_mission");
    }
    /// <summary>
    /// 达成时间Time.realtimeSinceStartup
    /// </summary>
    public UniRx.ReactiveProperty<int> BestAlive_mission { get; private set; }
    /// <summary>
    /// Stored as given; nothing here compares it with the previous value.
    /// </summary>
    public static void SetBestAlive_mission(int value)
    {
        Instance.BestAlive_mission.Value = value;
        ES2.Save(Instance.BestAlive_mission.Value, "BestAlive_mission");
    }
    /// <summary>
    /// 获得的蛋的个数
    /// </summary>
    public UniRx.ReactiveProperty<int> EggCount_mission { get; private set; }
    /// <summary>
    /// Has no default amount, so callers pass the count explicitly; SetEggCount_mission overwrites
    /// it instead.
    /// </summary>
    public static void AddEggCount_mission(int value)
    {
        Instance.EggCount_mission.Value += value;
        ES2.Save(Instance.EggCount_mission.Value,"EggCount_mission");
    }
    public static void SetEggCount_mission(int value)
    {
        Instance.EggCount_mission.Value = value;
        ES2.Save(Instance.EggCount_mission.Value, "EggCount_mission");
    }
    /// <summary>
    /// 进行游戏次数
    /// </summary>
    public UniRx.ReactiveProperty<int> Games_mission { get; private set; }
    /// <summary>
    /// Accumulates the given amount, while SetGames_mission below replaces the count; both save.
    /// </summary>
    public static void AddGames_mission(int value)
    {
        Instance.Games_mission.Value += value;
        ES2.Save(Instance.Games_mission.Value, "Games_mission");
    }
    public static void SetGames_mission(int value)
    {
        Instance.Games_mission.Value = value;
        ES2.Save(Instance.Games_mission.Value, "Games_mission");
    }
    /// <summary>
    /// 连续登录天数
    /// </summary>
    public UniRx.ReactiveProperty<int> AccLogin_mission { get; private set; }
    /// <summary>
    /// Adds 1 by default; SetaccLogin_mission overwrites the count.
    /// </summary>
    public static void AddaccLogin_mission(int value =1)
    {
        Instance.AccLogin_mission.Value += value;
        ES2.Save(Instance.AccLogin_mission.Value,"AccLogin_mission");
    }
    public static void SetaccLogin_mission(int value)
    {
        Instance.AccLogin_mission.Value = value;
        ES2.Save(Instance.AccLogin_mission.Value, "AccLogin_mission");
    }
    public UniRx.ReactiveProperty<DateTime> MyLoginTime { get; private set; }
    /// <summary>
    /// Init falls back to DateTime.Today when no login time is saved, and does not write that
    /// default back.
    /// </summary>
    public static void SetMyLoginTime(DateTime time)
    {
        Instance.MyLoginTime.Value = time;
        ES2.Save(Instance.MyLoginTime.Value, "MyLoginTime");
    }

    /// <summary>
    /// 获得皮肤次数
    /// </summary>
    public UniRx.ReactiveProperty<int> GetSkinCount_mission { get; private set; }
    public static void AddGetSkinCount_mission(int value)
    {
        Instance.GetSkinCount_mission.Value+=value;
        ES2.Save(Instance.GetSkinCount_mission.Value, "GetSkinCount_mission");
    }
    public static void SetGetSkinCount_mission(int value)
    {
        Instance.GetSkinCount_mission.Value = value;
        ES2.Save(Instance.GetSkinCount_mission.Value, "GetSkinCount_mission");
    }
    /// <summary>
    /// 跳关任务.的计数
    /// </summary>
    public UniRx.ReactiveProperty<int> GameCount_SkipMission { get; private set; }
    /// <summary>
    /// AddCurrentMission resets this to 0 through SetGameCount_SkipMission each time the mission
    /// index advances.
    /// </summary>
    public static void AddGameCount_SkipMission(int value = 1)
    {
        Instance.GameCount_SkipMission.Value += value;
        ES2.Save(Instance.GameCount_SkipMission.Value, "GameCount_SkipMission");
    }
    public static void SetGameCount_SkipMission(int value)
    {
        Instance.GameCount_SkipMission.Value = value;
        ES2.Save(Instance.GameCount_SkipMission.Value,"GameCount_SkipMission");
    }


    /// <summary>
    /// 游戏次数
    /// </summary>
    public UniRx.ReactiveProperty<int> GameCount { get; private set; }
    /// <summary>
    /// GameCount and GameCountOnce are separate counters under separate keys, each with an
    /// overwrite helper and a plus-one helper that saves immediately.
    /// </summary>
    public static void setGameCount(int value)
    {
        Instance.GameCount.Value = value;
        ES2.Save(Instance.GameCount.Value,"GameCount");
    }
    public static void addGameCount()
    {
        Instance.GameCount.Value++;
        ES2.Save(Instance.GameCount.Value, "GameCount");
    }
    /// <summary>
    /// 游戏次数 唯一值
    /// </summary>
    public UniRx.ReactiveProperty<int> GameCountOnce { get; private set; }
    public static void setGameCountOnce(int value)
    {
        Instance.GameCountOnce.Value = value;
        ES2.Save(Instance.GameCountOnce.Value, "GameCountOnce");
    }
    public static void addGameCountOnce()
    {
        Instance.GameCountOnce.Value++;
        ES2.Save(Instance.GameCountOnce.Value, "GameCountOnce");
    }
    /// <summary>
    /// 刷新币数量
    /// </summary>
    public UniRx.ReactiveProperty<int> CoinCount { get; private set; }
    /// <summary>
    /// Overwrites the balance; unlike AddCoin, it raises no events.
    /// </summary>
    public static void SetCoin(int value)
    {
        Instance.CoinCount.Value = value;
        ES2.Save<int>(Instance.CoinCount.Value,"CoinCount");
    }
    /// <summary>
    /// Saves the new balance and then raises GameEvent.evtAddCoin with the added amount, not the
    /// balance. The mission check indexes MissionOrderList by CurrentMission, so both must be
    /// valid. EventMission.evtAddGetCoin is raised only when the current entry's Order is mission8.
    /// </summary>
    public static void AddCoin(int value)
    {
        Instance.CoinCount.Value += value;
        ES2.Save<int>(Instance.CoinCount.Value,"CoinCount");
        GameEvent.evtAddCoin.Invoke(value);

        //广播事件
        if(Instance.MissionOrderList[Instance.CurrentMission.Value].Order == "mission8")
        {

            EventMission.evtAddGetCoin.Invoke( value );
            
        }

    }
    /// <summary>
    /// Deducts and saves only when the balance covers the cost. For example, with 50 coins a cost
    /// of 30 leaves 20 and returns true, while a cost of 80 logs an error, leaves 50 and returns
    /// false.
    /// </summary>
    public static bool CostCoin(int value)
    {
        bool result = false;
        if(Instance.CoinCount.Value>=value)
        {
            Instance.CoinCount.Value -= value;
            ES2.Save<int>(Instance.CoinCount.Value,"CoinCount");
            result = true;
        }else
        {
            Debug.LogError("钱不够啊！！");
            result = false;
        }
        return result;
    }
    /// <summary>
    /// day is a zero-based index into the seven sign-in entries. Values above 6 log and return
    /// without changing anything. Otherwise the entry's field is edited in place and the whole list
    /// is saved.
    /// </summary>
    public static void SetSignRecieveStatu(int day, RecieveStatu statu)
    {
        if (day > 6)
        {
            Debug.LogError("7天签完了还想怎样？？");
            return;
        }
        Instance.SignAwardList[day].recieveStatu = statu;
        ES2.Save<SignAward>(Instance.SignAwardList, "SignAwardList");
    }
    /// <summary>
    /// Same bounds rule as SetSignRecieveStatu, applied to the entry's date instead of its status.
    /// </summary>
    public static void SetSignDateTime(int day, DateTime datetime)
    {
        if (day > 6)
        {
            Debug.LogError("7天签完了还想怎样？？");
            return;
        }
        Instance.SignAwardList[day].datetime = datetime;
        ES2.Save<SignAward>(Instance.SignAwardList, "SignAwardList");
    }
    /// <summary>
    /// Days above 6 return RecieveStatu.None instead of reading past the list.
    /// </summary>
    public static RecieveStatu GetSignRecieveStatu(int day)
    {
        if (day > 6)
        {
            Debug.LogError("第八天？？不存在的");
            return RecieveStatu.None;
        }
        return Instance.SignAwardList[day].recieveStatu;
    }
    /// <summary>
    /// For days above 6, returns a new default SignAward rather than null. Otherwise it returns the
    /// stored object itself: edits to it change the list, but they are saved only by a later Set
    /// call.
    /// </summary>
    public static SignAward GetSignAward(int day)
    {
        if (day > 6)
        {
            Debug.LogError("???");
            return new SignAward();
        }
        return Instance.SignAwardList[day];
    }
    /// <summary>
    /// Missions in play order; CurrentMission indexes into it, and Init replaces the whole list.
    /// </summary>
    public List<MissionOrder> MissionOrderList = new List<MissionOrder>();
    /// <summary>
    /// Seven entries, one per sign-in day at index Day-1, replaced by Init.
    /// </summary>
    public List<SignAward> SignAwardList = new List<SignAward>();
    /// <summary>
    /// Maps the config's AwardType text to the enum. Only two labels are recognised, and any other
    /// text yields None.
    /// </summary>
    private AwardType GetAwardType(SignAwardConfig config)
    {
        switch (config.AwardType)
        {
            case "金币":
                return AwardType.Coin;
            case "皮肤":
                return AwardType.HeadSkin;
            default:
                return AwardType.None;
        }
    }
    #endregion
    #region 蛋相关


    /// <summary>
    /// Egg IDs already bought; AddEggBuyList keeps it free of duplicates.
    /// </summary>
    public List<string> EggBuyList = new List<string>();
    /// <summary>
    /// Egg IDs still obtainable. When nothing is saved, Init builds it from the egg config minus
    /// EggBuyList.
    /// </summary>
    public List<string> EggList = new List<string>();

    public static void AddEggBuyList(string id)
    {
        // A repeated ID does nothing. A new one is recorded, removed from EggList and all quality
        // pools, and the purchase list is then saved.
        if(!Instance.EggBuyList.Contains(id))
        {
            Instance.EggBuyList.Add(id);

            RemoveEggList(id);

            ES2.Save<string>(Instance.EggBuyList, "EggBuyList");
        }
    }
    /// <summary>
    /// 根据皮肤id移除eggList
    /// </summary>
    public static void RemoveEggList(int skinid)
    {
        //获取这个皮肤对应的 配置表 id =awardid
        for (int i = 0; i < MyinfoData.gameData._EggAwardConfigure.Length; i++)
        {
            // Matches as text: the skin id is converted with ToString and compared with each
            // config entry's AwardID. The break means only the first matching entry is handled.
            // Its EggID is dropped from EggList, which is saved only if the ID was present, and
            // from the four quality pools.
            if(MyinfoData.gameData._EggAwardConfigure[i].AwardID == skinid.ToString())
            {
                if(Instance.EggList.Contains(MyinfoData.gameData._EggAwardConfigure[i].EggID))
                {
                    Instance.EggList.Remove(MyinfoData.gameData._EggAwardConfigure[i].EggID);
                    ES2.Save<string>(Instance.EggList, "EggList");
                    
                }
                RemoveEggGeneralList(MyinfoData.gameData._EggAwardConfigure[i].EggID);
                RemoveEggHighList(MyinfoData.gameData._EggAwardConfigure[i].EggID);
                RemoveEggRareList(MyinfoData.gameData._EggAwardConfigure[i].EggID);
                RemoveEggEpicList(MyinfoData.gameData._EggAwardConfigure[i].EggID);
                break;
            }
        }
    }
    /// <summary>
    /// Removes one egg ID from EggList, saving only when something was actually removed. It then
    /// removes the ID from all four quality pools regardless.
    /// </summary>
    public static void RemoveEggList(string eggid)
    {
        if (Instance.EggList.Contains(eggid))
        {
            Instance.EggList.Remove(eggid);
            ES2.Save<string>(Instance.EggList, "EggList");
        }
        RemoveEggGeneralList(eggid);
        RemoveEggHighList(eggid);
        RemoveEggRareList(eggid);
        RemoveEggEpicList(eggid);
    }
    
    /// <summary>
    /// The four quality pools are never saved. Init rebuilds them from EggList on each launch, and
    /// the Remove helpers only keep these in-memory copies in step during a session.
    /// </summary>
    public List<string> EggGeneralList = new List<string>();
    public static void RemoveEggGeneralList(string id)
    {
        if(Instance.EggGeneralList.Contains(id))
        {
            Instance.EggGeneralList.Remove(id);
        }
    }
    public List<string> EggHighList = new List<string>();
    public static void RemoveEggHighList(string id)
    {
        if (Instance.EggHighList.Contains(id))
        {
            Instance.EggHighList.Remove(id);
        }
    }
    public List<string> EggRareList = new List<string>();
    public static void RemoveEggRareList(string id)
    {
        if (Instance.EggRareList.Contains(id))
        {
            Instance.EggRareList.Remove(id);
        }
    }
    public List<string> EggEpicList = new List<string>();
    public static void RemoveEggEpicList(string id)
    {
        if (Instance.EggEpicList.Contains(id))
        {
            Instance.EggEpicList.Remove(id);
        }

    }
    public UniRx.ReactiveProperty<int> EggScore { get; private set; }
    /// <summary>
    /// Adds the value and clamps the result at 100 before saving. For example, 95 plus 10 is stored
    /// as 100.
    /// </summary>
    public static void AddEggScore(int value)
    {
        Instance.EggScore.Value += value;
        if(Instance.EggScore.Value > 100)
        {
            Instance.EggScore.Value = 100;
        }
        ES2.Save<int>(Instance.EggScore.Value, "EggScore");
    }


    #endregion

    #region 成就相关
    /// <summary>
    /// Unlocked achievement task IDs, kept sorted and without duplicates, saved under
    /// CurrentUnlockList.
    /// </summary>
    public List<int> UnlockTaskList = new List<int>();
    /// <summary>
    /// Progress per task, indexed directly by task id. Init replaces this array with the saved one,
    /// whose length is whatever was stored.
    /// </summary>
    public float[] TasksProgressList = new float[24];
    /// <summary>
    /// A repeated ID returns before anything changes. A new ID is added, the list is re-sorted and
    /// saved, and the red-dot flag is set to true. That flag is changed in memory only here;
    /// SetRedDotStatu is the call that also saves it.
    /// </summary>
    public void UnlockTask(int taskid)
    {
        if (UnlockTaskList.Contains(taskid))
        {
            return;
        }
        UnlockTaskList.Add(taskid);
        UnlockTaskList.Sort();
        ES2.Save<int>(Instance.UnlockTaskList,"CurrentUnlockList");
        Instance.IsShowRedDot.Value = true;
    }
    public UniRx.ReactiveProperty<bool> IsShowRedDot { get; private set; }
    public static void SetRedDotStatu(bool isRed)
    {
        Instance.IsShowRedDot.Value = isRed;
        ES2.Save<bool>(Instance.IsShowRedDot.Value, "IsMainShowRedDot");
    }
    /// <summary>
    /// taskid must be a valid index into TasksProgressList; the whole array is saved on every call.
    /// </summary>
    public void SetTaskProgress(int taskid,float progress)
    {
        TasksProgressList[taskid] = progress;
        ES2.Save<float>(Instance.TasksProgressList, "TasksProgressList");
    }

    #endregion

    #region 皮肤相关
    /// <summary>
    /// IDs of owned head skins. UnLockHead appends to it, and Init derives it from owned flags when
    /// nothing is saved.
    /// </summary>
    public List<int> MyHeadIDList = new List<int>();
    public UniRx.ReactiveProperty<int> CurrentHeadID { get; private set; }
    /// <summary>
    /// Saved as given under CurrentHeadID; Init uses 1005 when that key is missing.
    /// </summary>
    public static void SetCurrentHeadID(int id)
    {
        
        Instance.CurrentHeadID.Value = id;
        ES2.Save<int>(Instance.CurrentHeadID.Value, "CurrentHeadID");
    }
    public List<HeadSkin> AllHeadSkinList = new List<HeadSkin>();
    /// <summary>
    /// Linear search by id. When nothing matches, it returns a newly constructed HeadSkin rather
    /// than null, so callers always get an object.
    /// </summary>
    public static HeadSkin GetHeadSkin(int id)
    {
        HeadSkin result = new HeadSkin();
        for (int i = 0; i < Instance.AllHeadSkinList.Count; i++)
        {
            if(Instance.AllHeadSkinList[i].id == id)
            {
                result = Instance.AllHeadSkinList[i];
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// SaveDataHelper.SaveAllData runs on every call, matched or not. For a matching skin the
    /// method sets owned, re-sorts the list, and records the id in MyHeadIDList once. It then saves
    /// both lists, drops any egg that awards this skin, and raises EventMission.evtGetSkin with the
    /// skin's quality. With no match it only logs.
    /// </summary>
    public static void UnLockHead(int id)
    {
        bool IsHaveSkin = false;
        SaveDataHelper.SaveAllData(id);
        for (int i = 0; i < Instance.AllHeadSkinList.Count; i++)
        {
            if(Instance.AllHeadSkinList[i].id == id)
            {
                IsHaveSkin = true;
                Instance.AllHeadSkinList[i].owned = true;
                // Sorts with HeadSkin's own ordering, the same one Init applies when it builds the
                // list from config.
                Instance.AllHeadSkinList.Sort();
                if (!Instance.MyHeadIDList.Contains(id))
                {
                    Instance.MyHeadIDList.Add(id);
                    ES2.Save(Instance.MyHeadIDList, "MyHeadIDList");
                }
                ES2.Save(Instance.AllHeadSkinList, "AllHeadSkinList");
                //蛋里还有
                RemoveEggList(id);
                //更新获得皮肤任务
                EventMission.evtGetSkin.Invoke(new Skin(id, SkinType.HeadSkin, GetHeadSkin(id).skinQuality));
            }
        }
        if (IsHaveSkin == false)
        {
            Debug.LogError("不存在这样的id"+id);
        }
    }

    public List<int> MyAreaIDList = new List<int>();
    public UniRx.ReactiveProperty<int> CurrentAreaID { get; private set; }
    public static void SetCurrentAreaID(int id)
    {
        Instance.CurrentAreaID.Value = id;
        ES2.Save<int>(Instance.CurrentAreaID.Value, "CurrentAreaID");
    }
    public List<AreaSkin> AllAreaSkinList = new List<AreaSkin>();
    /// <summary>
    /// Linear search by id, like GetHeadSkin, returning a new default AreaSkin when nothing
    /// matches.
    /// </summary>
    public static AreaSkin GetAreaSkin(int id)
    {
        AreaSkin result = new AreaSkin();
        for (int i = 0; i < Instance.AllAreaSkinList.Count; i++)
        {
            if (Instance.AllAreaSkinList[i].id == id)
            {
                result = Instance.AllAreaSkinList[i];
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Same steps as UnLockHead, applied to area skins, MyAreaIDList and AllAreaSkinList.
    /// </summary>
    public static void UnlockArea(int id)
    {
        bool IsHaveSkin = false;
        SaveDataHelper.SaveAllData(id);
        for (int i = 0; i < Instance.AllAreaSkinList.Count; i++)
        {
            if (Instance.AllAreaSkinList[i].id == id)
            {
                IsHaveSkin = true;
                Instance.AllAreaSkinList[i].owned = true;
                Instance.AllAreaSkinList.Sort();
                if (!Instance.MyAreaIDList.Contains(id))
                {
                    Instance.MyAreaIDList.Add(id);
                    ES2.Save(Instance.MyAreaIDList, "MyAreaIDList");
                }
                ES2.Save(Instance.AllAreaSkinList, "AllAreaSkinList");
                //蛋里还有
                RemoveEggList(id);
                EventMission.evtGetSkin.Invoke(new Skin(id, SkinType.AreaSkin, GetAreaSkin(id).skinQuality));
            }
        }
        if (IsHaveSkin == false)
        {
            Debug.LogError("找不到这样的id" + id);
        }
    }

    public List<int> MyPathIDList = new List<int>();
    public UniRx.ReactiveProperty<int> CurrentPathID { get; private set; }
    public static void SetCurrentPathID(int id)
    {
        Instance.CurrentPathID.Value = id;
        ES2.Save<int>(Instance.CurrentPathID.Value, "CurrentPathID");
    }
    public List<PathSkin> AllPathSkinList = new List<PathSkin>();
    /// <summary>
    /// Linear search by id, returning a new default PathSkin when nothing matches.
    /// </summary>
    public static PathSkin GetPathSkin(int id)
    {
        PathSkin result = new PathSkin();
        for (int i = 0; i < Instance.AllPathSkinList.Count; i++)
        {
            if (Instance.AllPathSkinList[i].id == id)
            {
                result = Instance.AllPathSkinList[i];
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Same steps as UnLockHead, applied to path skins, MyPathIDList and AllPathSkinList.
    /// </summary>
    public static void UnlockPath(int id)
    {
        bool IsHaveSkin = false;
        SaveDataHelper.SaveAllData(id);
        for (int i = 0; i < Instance.AllPathSkinList.Count; i++)
        {
            if (Instance.AllPathSkinList[i].id == id)
            {
                IsHaveSkin = true;
                Instance.AllPathSkinList[i].owned = true;
                Instance.AllPathSkinList.Sort();
                if(!Instance.MyPathIDList.Contains(id))
                {
                    Instance.MyPathIDList.Add(id);
                    ES2.Save(Instance.MyPathIDList, "MyPathIDList");
                }
                ES2.Save(Instance.AllPathSkinList, "AllPathSkinList");
                //蛋里还有
                RemoveEggList(id);
                EventMission.evtGetSkin.Invoke(new Skin(id, SkinType.PathSkin, GetPathSkin(id).skinQuality));
            }
        }
        if (IsHaveSkin == false)
        {
            Debug.LogError("不存在这样的id"+id);
        }
    }
    /// <summary>
    /// Routes by the first character of the id's decimal text: 1 goes to head, 2 to area and 3 to
    /// path, so 2007 goes to UnlockArea. Any other leading digit, or the minus sign of a negative
    /// id, only logs an error.
    /// </summary>
    public static void UnLockSkin(int id)
    {
        if (id.ToString().Substring(0, 1) == "1")
        {
            UnLockHead(id);
        }
        else if (id.ToString().Substring(0, 1) == "2")
        {
            UnlockArea(id);
        }
        else if (id.ToString().Substring(0, 1) == "3")
        {
            UnlockPath(id);
        }
        else
        {
            Debug.LogError("没有这样的id"+id);
        }
    }
    public UniRx.ReactiveProperty<int> CurrentPathColor { get; private set; }
    /// <summary>
    /// Saved as given; Init uses 4005 when CurrentPathColor is missing.
    /// </summary>
    public static void SetCurrentPathColor(int id)
    {
        Instance.CurrentPathColor.Value = id;
        ES2.Save<int>(Instance.CurrentPathColor.Value, "CurrentPathColor");
    }

    #endregion

    #region 排行榜
    /// <summary>
    /// AI排名
    /// </summary>
    public UniRx.ReactiveProperty<int> CurrentAIRank { get; private set; }
    /// <summary>
    /// Saved on every call. Init writes 0 the first time the key is missing.
    /// </summary>
    public static void SetCurrentAIRank(int rank)
    {
        Instance.CurrentAIRank.Value = rank;
        ES2.Save(Instance.CurrentAIRank.Value, "CurrentAIRank");
    }
    #endregion


    #region 订阅相关
    /// <summary>
    /// 限时皮肤领取日期
    /// </summary>
    public UniRx.ReactiveProperty<DateTime> eggGetDay { get; private set; }
    /// <summary>
    /// Saving the date also saves skinToEggDay as false, so recording a collection day always
    /// clears that flag.
    /// </summary>
    public static void SetEggGetDay(DateTime day)
    {
        Instance.eggGetDay.Value = day;
        ES2.Save(Instance.eggGetDay.Value, "eggGetDay");
        SetSkinToEggDay(false);//不显示红点
    }
    /// <summary>
    /// 领取限时蛋个数
    /// </summary>
    public UniRx.ReactiveProperty<int> eggCountEveryDay { get; private set; }
    /// <summary>
    /// Overwrites and saves the count; Init starts it at 0 and saves that default the first time.
    /// </summary>
    public static void SeteggCountEveryDay(int count)
    {
        Instance.eggCountEveryDay.Value = count;
        ES2.Save(Instance.eggCountEveryDay.Value, "eggCountEveryDay");
    }
    /// <summary>
    /// 从蛋里领取皮肤
    /// </summary>
    public UniRx.ReactiveProperty<bool> skinToEggDay { get; private set; }
    /// <summary>
    /// Shared flag, also cleared by SetEggGetDay. Init saves false for it on the first launch.
    /// </summary>
    public static void SetSkinToEggDay(bool show)
    {
        Instance.skinToEggDay.Value = show;
        ES2.Save(Instance.skinToEggDay.Value, "skinToEggDay");
    }
    /// <summary>
    /// 限时套装下标
    /// </summary>
    public UniRx.ReactiveProperty<int> CurSelSuit { get; private set; }
    /// <summary>
    /// Saved under CurrentSelectedSuit, the key that ClearAll deletes, rather than under the
    /// property's name.
    /// </summary>
    public static void SetCurSelSuit(int index)
    {
        Instance.CurSelSuit.Value = index;
        ES2.Save(Instance.CurSelSuit.Value, "CurrentSelectedSuit");
    }
    public UniRx.ReactiveProperty<int> IsSubscribeOpen { get; private set; }
    /// <summary>
    /// Saves the status. Only a value of 1 also calls IAP_Ad.SetIsVideoADPlayable(true); other
    /// values leave that setting as it was.
    /// </summary>
    public static void SetSubscribeStatus(int open)
    {
        Instance.IsSubscribeOpen.Value = open;
        ES2.Save<int>(Instance.IsSubscribeOpen.Value, "IsSubscribeOpen");

        if (open == 1)
        {
            IAP_Ad.SetIsVideoADPlayable(true);
        }
    }

    /// <summary>
    /// Held in memory only. The setter does not save it and Init never loads it, so each launch
    /// starts with default(DateTime).
    /// </summary>
    public DateTime giftBoxLastTime = new DateTime();
    public static void SetGiftBoxLastTime(DateTime time)
    {
        Instance.giftBoxLastTime = time;
    }
    public UniRx.ReactiveProperty<bool> GiftPaackageGet { get; private set; }
    /// <summary>
    /// Saved on every call. When no key exists, Init derives the starting value from GiftGetTime.
    /// </summary>
    public static void SetGiftPaackageGet(bool get)
    {
        Instance.GiftPaackageGet.Value = get;
        ES2.Save<bool>(Instance.GiftPaackageGet.Value, "GiftPaackageGet");

    }
    public UniRx.ReactiveProperty<DateTime> GiftGetTime { get; private set; }
    public static void SetGiftGetTime(DateTime time)
    {
        Instance.GiftGetTime.Value = time;
        ES2.Save<DateTime>(Instance.GiftGetTime.Value, "GiftGetTime");
    }

    public UniRx.ReactiveProperty<bool> IsSubscribeSuit { get; private set; }
    public static void SetIsSubscribeSuit(bool issub)
    {
        Instance.IsSubscribeSuit.Value = issub;
        ES2.Save<bool>(Instance.IsSubscribeSuit.Value, "IsSubscribeSuit");
    }
    public UniRx.ReactiveProperty<int> SubscribeSuitIndex { get; private set; }
    /// <summary>
    /// Logs the new index before saving it; Init uses -1 when the key is missing.
    /// </summary>
    public static void SetSubscribeSuitIndex(int index)
    {
        Instance.SubscribeSuitIndex.Value = index;
        Debug.Log("SubscribeSuitIndex = " + Instance.SubscribeSuitIndex.Value);
        ES2.Save<int>(Instance.SubscribeSuitIndex.Value, "SubscribeSuitIndex");
    }
    #endregion
    public UniRx.ReactiveProperty<bool> IsFirstLogin { get; private set; }
    /// <summary>
    /// Saves the given value, but Init does not read it back: only the key's existence decides the
    /// flag on the next launch.
    /// </summary>
    public static void SetIsFirstLogin(bool first)
    {
        Instance.IsFirstLogin.Value = first;
        ES2.Save<bool>(Instance.IsFirstLogin.Value, "IsFirstLogin");
    }
    /// <summary>
    /// Session-only list that is never saved; ClearPropList empties it.
    /// </summary>
    public List<GameEntity> propList = new List<GameEntity>();
    public void ClearPropList()
    {
        propList.Clear();
    }
    void Init()
    {
        // Starts from English and picks a language from Application.systemLanguage. A saved
        // CurrentLanguage always replaces the detected one.
        Languege language = Languege.English;
        Debug.Log("language = " + Application.systemLanguage);

        #region 系统语言设置
        // Compares the enum's name text. Generic and simplified Chinese share one case, and any
        // system language not listed falls back to English.
        switch (Application.systemLanguage.ToString())
        {
            case "Chinese":
            case "ChineseSimplified":
                language = Languege.Chinese;
                break;
            case "English":
                language = Languege.English;
                break;
            case "ChineseTraditional":
                language = Languege.ChineseTraditional;
                break;
            case "Japanese":
                language = Languege.Japanese;
                break;
            case "Portuguese":
                language = Languege.Portugues;
                break;
            case "German":
                language = Languege.Deutsch;
                break;
            case "Russian":
                language = Languege.Pyccknn;
                break;
            case "Korean":
                language = Languege.Korean;
                break;
            case "French":
                language = Languege.French;
                break;
            case "Vietnamese":
                language = Languege.Vietnamese;
                break;
            case "Thai":
                language = Languege.Thai;
                break;
            default:
                language = Languege.English;
                break;
        }
        if (ES2.Exists("CurrentLanguage"))
        {
            language = ES2.Load<Languege>("CurrentLanguage");
        }
        CurrentLanguage = new UniRx.ReactiveProperty<Languege>(language);
        #endregion

        // The blocks from here follow one shape: a fixed default, replaced by the saved value when
        // its key exists, then wrapped in a ReactiveProperty. These blocks do not write their
        // defaults back, so a missing key stays missing until a setter saves it.
        HandleModel handModel = HandleModel.LeftHand;
        if (ES2.Exists("HandModel"))
        {
            handModel = ES2.Load<HandleModel>("HandModel");
        }
        HandModel = new UniRx.ReactiveProperty<HandleModel>(handModel);

        bool audioPlay = true;
        if (ES2.Exists("AudioPlay"))
        {
            audioPlay = ES2.Load<bool>("AudioPlay");
        }
        AudioPlay = new UniRx.ReactiveProperty<bool>(audioPlay);

        bool vibratePlay = true;
        if (ES2.Exists("VibratePlay"))
        {
            vibratePlay = ES2.Load<bool>("VibratePlay");
        }
        VibratePlay = new UniRx.ReactiveProperty<bool>(vibratePlay);

        bool firstplay = true;
        if (ES2.Exists("firstPlayer"))
        {
            firstplay = ES2.Load<bool>("firstPlayer");
        }
        firstPlayer = new UniRx.ReactiveProperty<bool>(firstplay);

        float audiovalue = 1;
        if (ES2.Exists("AudioValue"))
        {
            audiovalue = ES2.Load<float>("AudioValue");
        }
        AudioValue = new UniRx.ReactiveProperty<float>(audiovalue);
        // Runs after loading, so every launch resets the volume to 0.1 and saves it. It goes
        // through Instance, which already returns this object at this point.
        SetAudioValue(.1f);

        // Fallback player name, used only when MyName was never saved.
        string myname = "HexSnake_6893";
        if (ES2.Exists("MyName"))
        {
            myname = ES2.Load<string>("MyName");
        }
        MyName = new UniRx.ReactiveProperty<string>(myname);


        int gamecount =  0;
        if (ES2.Exists("GameCount"))
        {
            gamecount = ES2.Load<int>("GameCount");
        }
        GameCount = new UniRx.ReactiveProperty<int>(gamecount);

        int gamecountonce = 0;
        if (ES2.Exists("GameCountOnce"))
        {
            gamecountonce = ES2.Load<int>("GameCountOnce");
        }
        GameCountOnce = new UniRx.ReactiveProperty<int>(gamecountonce);

        int coincount = 0;
        if (ES2.Exists("CoinCount"))
        {
            coincount = ES2.Load<int>("CoinCount");
        }
        CoinCount = new UniRx.ReactiveProperty<int>(coincount);

        float bestsizepercent_endless = 0;
        if (ES2.Exists("BestSizePercent_Endless"))
        {
            bestsizepercent_endless = ES2.Load<float>("BestSizePercent_Endless");
        }
        BestSizePercent_Endless = new UniRx.ReactiveProperty<float>(bestsizepercent_endless);

        // Reads BestKillCountRecord, the key SetBestKillCount writes, not a key named after the
        // property.
        int bestkillcountrecord = 0;
        if (ES2.Exists("BestKillCountRecord"))
        {
            bestkillcountrecord = ES2.Load<int>("BestKillCountRecord");
        }
        BestKillCount = new UniRx.ReactiveProperty<int>(bestkillcountrecord);

        int gameCount_SkipMission = 0;
        if(ES2.Exists("GameCount_SkipMission"))
        {
            gameCount_SkipMission = ES2.Load<int>("GameCount_SkipMission");
        }
        GameCount_SkipMission = new UniRx.ReactiveProperty<int>(gameCount_SkipMission);

        // Mission index, 0 by default; it is only meaningful against the MissionOrderList loaded
        // next.
        int curMission = 0;
        if(ES2.Exists("CurrentMission"))
        {
            curMission = ES2.Load<int>("CurrentMission");
        }
        CurrentMission =new UniRx.ReactiveProperty<int>(curMission);


        // A saved list wins, including any missions SkipMission appended; otherwise the list is
        // copied from the config's mission order. It is saved either way, so from this point on
        // the stored list and the config can differ.
        List<MissionOrder> missionOrderList = new List<MissionOrder>();
        if (ES2.Exists("MissionOrderList"))
        {
            missionOrderList = ES2.LoadList<MissionOrder>("MissionOrderList");
            
        }else
        {
            for (int i = 0; i < MyinfoData.gameData._MissionOrder.Length; i++)
            {
                missionOrderList.Add(MyinfoData.gameData._MissionOrder[i]);
            }
        }
        MissionOrderList = missionOrderList;
        ES2.Save<MissionOrder>(MissionOrderList, "MissionOrderList");


        // Built only when no status is saved. Each distinct Order gets an entry starting at step
        // 0, with one false flag per row of that mission's config table. An Order outside mission1
        // to mission12 gets an empty flag list, which SetMissionStatus then never changes.
        MissionStatuDic missionStatu = new MissionStatuDic();
        if (ES2.Exists("MissionStatus"))
        {
            missionStatu = ES2.Load<MissionStatuDic>("MissionStatus");
        }
        else
        {

            for (int i = 0; i < MyinfoData.gameData._MissionOrder.Length; i++)
            {
                // Skips Orders already added, which keeps Dictionary.Add from throwing when the
                // config repeats an Order.
                if (!missionStatu.missionStatuDic.ContainsKey(MyinfoData.gameData._MissionOrder[i].Order))
                {
                    MissionStatuInfo missionstatu = new MissionStatuInfo();
                    missionstatu.currentMission = 0;
                    missionstatu.mission = MyinfoData.gameData._MissionOrder[i].Order;
                    switch (MyinfoData.gameData._MissionOrder[i].Order)
                    {
                        case "mission1":
                            for (int j = 0; j < MyinfoData.gameData._Mission_1_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission2":
                            for (int j = 0; j < MyinfoData.gameData._Mission_2_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission3":
                            for (int j = 0; j < MyinfoData.gameData._Mission_3_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission4":
                            for (int j = 0; j < MyinfoData.gameData._Mission_4_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission5":
                            for (int j = 0; j < MyinfoData.gameData._Mission_5_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission6":
                            for (int j = 0; j < MyinfoData.gameData._Mission_6_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission7":
                            for (int j = 0; j < MyinfoData.gameData._Mission_7_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission8":
                            for (int j = 0; j < MyinfoData.gameData._Mission_8_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission9":
                            for (int j = 0; j < MyinfoData.gameData._Mission_9_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission10":
                            for (int j = 0; j < MyinfoData.gameData._Mission_10_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission11":
                            for (int j = 0; j < MyinfoData.gameData._Mission_11_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        case "mission12":
                            for (int j = 0; j < MyinfoData.gameData._Mission_12_Configure.Length; j++)
                            {
                                missionstatu.statuList.Add(false);
                            }
                            break;
                        default:
                            break;
                    }
                    missionStatu.missionStatuDic.Add(MyinfoData.gameData._MissionOrder[i].Order, missionstatu);
                }
            }
            // The freshly built status is saved at once, so later launches load it instead of
            // rebuilding from config.
            ES2.Save<MissionStatuDic>(missionStatu, "MissionStatus");
        }
        MissionStatus = new UniRx.ReactiveProperty<MissionStatuDic>(missionStatu);

        int bestkillcount_mission = 0;
        if (ES2.Exists("BestKillCount_mission"))
        {
            bestkillcount_mission = ES2.Load<int>("BestKillCount_mission");
        }
        BestKillCount_mission = new UniRx.ReactiveProperty<int>(bestkillcount_mission);

        float bestsizepercent_mission = 0;
        if (ES2.Exists("BestSizePercent_mission"))
        {
            bestsizepercent_mission = ES2.Load<float>("BestSizePercent_mission");
        }
        BestSizePercent_mission = new UniRx.ReactiveProperty<float>(bestsizepercent_mission);

        // Rank record starts at 30 rather than 0 when nothing is saved.
        int bestrank_mission = 30;
        if (ES2.Exists("BestRank_mission"))
        {
            bestrank_mission = ES2.Load<int>("BestRank_mission");
        }
        BestRank_mission = new UniRx.ReactiveProperty<int>(bestrank_mission);

        int eatspecificprop = 0;
        if (ES2.Exists("EatSpecificProp"))
        {
            eatspecificprop = ES2.Load<int>("EatSpecificProp");
        }
        EatSpecificProp = new UniRx.ReactiveProperty<int>(eatspecificprop);

        int gamecount_Endless = 0;
        if (ES2.Exists("GameCount_Endless"))
        {
            gamecount_Endless = ES2.Load<int>("GameCount_Endless");
        }
        GameCount_Endless = new UniRx.ReactiveProperty<int>(gamecount_Endless);

        int gamecount_Battlegrounds = 0;
        if (ES2.Exists("GameCount_Battlegrounds"))
        {
            gamecount_Battlegrounds = ES2.Load<int>("GameCount_Battlegrounds");
        }
        GameCount_Battlegrounds = new UniRx.ReactiveProperty<int>(gamecount_Battlegrounds);

        int gamecount_Props = 0;
        if (ES2.Exists("GameCount_Props"))
        {
            gamecount_Props = ES2.Load<int>("GameCount_Props");
        }
        GameCount_Props = new UniRx.ReactiveProperty<int>(gamecount_Props);

        int gamecount_mission = 0;
        if (ES2.Exists("GameCount_mission"))
        {
            gamecount_mission = ES2.Load<int>("GameCount_mission");
        }
        GameCount_mission = new UniRx.ReactiveProperty<int>(gamecount_mission);

        int bestalive_mission = 0;
        if (ES2.Exists("BestAlive_mission"))
        {
            bestalive_mission = ES2.Load<int>("BestAlive_mission");
        }
        BestAlive_mission = new UniRx.ReactiveProperty<int>(bestalive_mission);

        int getCoin_mission = 0;
        if (ES2.Exists("GetCoin_mission"))
        {
            getCoin_mission = ES2.Load<int>("GetCoin_mission");
        }
        GetCoin_mission = new UniRx.ReactiveProperty<int>(getCoin_mission);

        int eggcount_mission = 0;
        if (ES2.Exists("EggCount_mission"))
        {
            eggcount_mission = ES2.Load<int>("EggCount_mission");
        }
        EggCount_mission = new UniRx.ReactiveProperty<int>(eggcount_mission);

        int games_mission = 0;
        if (ES2.Exists("Games_mission"))
        {
            games_mission = ES2.Load<int>("Games_mission");
        }
        Games_mission = new UniRx.ReactiveProperty<int>(games_mission);

        int accLogin_mission = 0;
        if (ES2.Exists("AccLogin_mission"))
        {
            accLogin_mission = ES2.Load<int>("AccLogin_mission");
        }
        AccLogin_mission = new UniRx.ReactiveProperty<int>(accLogin_mission);

        // DateTime.Today is midnight of the current local day, used when no login time has been
        // saved.
        DateTime myLoginTime = DateTime.Today;
        if (ES2.Exists("MyLoginTime"))
        {
            myLoginTime = ES2.Load<DateTime>("MyLoginTime");
        }
        MyLoginTime = new UniRx.ReactiveProperty<DateTime>(myLoginTime);

        int getSkinCount_mission = 0;
        if (ES2.Exists("GetSkinCount_mission"))
        {
            getSkinCount_mission = ES2.Load<int>("GetSkinCount_mission");
        }
        GetSkinCount_mission = new UniRx.ReactiveProperty<int>(getSkinCount_mission);


        // Seven empty placeholders are created first so the second loop can assign by index.
        // Config entry i+1 is placed at index Day-1, so the stored order follows each entry's Day
        // field. Each entry gets a fixed early date, its award type and amount, and status
        // DontFinish. A Day outside 1 to 7, or a non-numeric Day or AwardNum, throws here.
        List<SignAward> signAwardList = new List<SignAward>();
        if (ES2.Exists("SignAwardList"))
        {
            signAwardList = ES2.LoadList<SignAward>("SignAwardList");
        }
        else
        {
            for (int i = 0; i < 7; i++)
            {
                signAwardList.Add(new SignAward());
            }
            for (int i = 0; i < 7; i++)
            {
                signAwardList[int.Parse(MyinfoData.getSignAwardConfigure(i + 1).Day) - 1] = new SignAward(new DateTime(2000, 1, 1), GetAwardType(MyinfoData.getSignAwardConfigure(i + 1)), int.Parse(MyinfoData.getSignAwardConfigure(i + 1).AwardNum), RecieveStatu.DontFinish);
            }
            ES2.Save<SignAward>(signAwardList, "SignAwardList");
        }
        SignAwardList = signAwardList;


        List<int> unLockTaskList = new List<int>();
        if (ES2.Exists("CurrentUnlockList"))
        {
            unLockTaskList = ES2.LoadList<int>("CurrentUnlockList");
        }
        // Empty when nothing is saved; the loaded list is used as stored.
        UnlockTaskList = unLockTaskList;



        // With nothing saved, the array holds 24 zeros; a saved array replaces it at its stored
        // length.
        float[] tasksProgressList = new float[24];
        if (ES2.Exists("TasksProgressList"))
        {
            tasksProgressList = ES2.LoadArray<float>("TasksProgressList");
        }
        TasksProgressList = tasksProgressList;


        bool showRedDot = false;
        if (ES2.Exists("IsMainShowRedDot"))
        {
            showRedDot = ES2.Load<bool>("IsMainShowRedDot");
        }
        IsShowRedDot = new UniRx.ReactiveProperty<bool>(showRedDot);


        // Built from config when not saved. Ids and prices are parsed from text, while price type,
        // ownership and quality come from the label helpers at the end of the class; the list is
        // then sorted. A non-numeric id throws, and float.Parse follows the current culture's
        // decimal separator.
        List<HeadSkin> headSkinList = new List<HeadSkin>();
        if (ES2.Exists("AllHeadSkinList"))
        {
            headSkinList = ES2.LoadList<HeadSkin>("AllHeadSkinList");
           
        }else
        {
            for (int i = 0; i < MyinfoData.gameData._HeadSkinConfigure.Length; i++)
            {
                headSkinList.Add(new HeadSkin(int.Parse(MyinfoData.gameData._HeadSkinConfigure[i].headID), GetPriceType(MyinfoData.gameData._HeadSkinConfigure[i].priceType), float.Parse(MyinfoData.gameData._HeadSkinConfigure[i].priceValue), IsOwn(MyinfoData.gameData._HeadSkinConfigure[i].given), GetSkinQuality(MyinfoData.gameData._HeadSkinConfigure[i].rarity)));
            }
            headSkinList.Sort();
        }
        AllHeadSkinList = headSkinList;

        // Same construction as the head list, from the area config; the path list below repeats it
        // again.
        List<AreaSkin> areaSkinList = new List<AreaSkin>();
        if (ES2.Exists("AllAreaSkinList"))
        {
            areaSkinList = ES2.LoadList<AreaSkin>("AllAreaSkinList");
            
        }else
        {
            for (int i = 0; i < MyinfoData.gameData._AreaSkinConfigure.Length; i++)
            {
                areaSkinList.Add(new AreaSkin(int.Parse(MyinfoData.gameData._AreaSkinConfigure[i].areaID), GetPriceType(MyinfoData.gameData._AreaSkinConfigure[i].priceType), float.Parse(MyinfoData.gameData._AreaSkinConfigure[i].priceValue), IsOwn(MyinfoData.gameData._AreaSkinConfigure[i].given), GetSkinQuality(MyinfoData.gameData._AreaSkinConfigure[i].rarity)));
            }
            areaSkinList.Sort();
        }
        AllAreaSkinList = areaSkinList;

        List<PathSkin> pathSkinList = new List<PathSkin>();
        if (ES2.Exists("AllPathSkinList"))
        {
            pathSkinList = ES2.LoadList<PathSkin>("AllPathSkinList");
           
        }else
        {
            for (int i = 0; i < MyinfoData.gameData._PathSkinConfigure.Length; i++)
            {
                pathSkinList.Add(new PathSkin(int.Parse(MyinfoData.gameData._PathSkinConfigure[i].pathID), GetPriceType(MyinfoData.gameData._PathSkinConfigure[i].priceType), float.Parse(MyinfoData.gameData._PathSkinConfigure[i].priceValue), IsOwn(MyinfoData.gameData._PathSkinConfigure[i].given), GetSkinQuality(MyinfoData.gameData._PathSkinConfigure[i].rarity)));
            }
            pathSkinList.Sort();
        }
        AllPathSkinList = pathSkinList;

        // Must run after the all-skin lists. When no owned list is saved, it is derived from the
        // owned flags of the skins just loaded or built; the area and path blocks below do the
        // same.
        List<int> myHeadIDList = new List<int>();
        if (ES2.Exists("MyHeadIDList"))
        {
            myHeadIDList = ES2.LoadList<int>("MyHeadIDList");
           
        }else
        {
            for (int i = 0; i < AllHeadSkinList.Count; i++)
            {
                if(AllHeadSkinList[i].owned == true)
                    myHeadIDList.Add(AllHeadSkinList[i].id);
            }
        }
        MyHeadIDList = myHeadIDList;

        List<int> myAreaIDList = new List<int>();
        if (ES2.Exists("MyAreaIDList"))
        {
            myAreaIDList = ES2.LoadList<int>("MyAreaIDList");
        }
        else
        {
            for (int i = 0; i < AllAreaSkinList.Count; i++)
            {
                if (AllAreaSkinList[i].owned == true)
                    myAreaIDList.Add(AllAreaSkinList[i].id);
            }
        }
        MyAreaIDList = myAreaIDList;

        List<int> myPathIDList = new List<int>();
        if (ES2.Exists("MyPathIDList"))
        {
            myPathIDList = ES2.LoadList<int>("MyPathIDList");
        }
        else
        {
            for (int i = 0; i < AllPathSkinList.Count; i++)
            {
                if (AllPathSkinList[i].owned == true)
                    myPathIDList.Add(AllPathSkinList[i].id);
            }
        }
        MyPathIDList = myPathIDList;

        int m_curHeadID;

        if (ES2.Exists("CurrentHeadID"))
        {
            m_curHeadID = ES2.Load<int>("CurrentHeadID");
        }
        else
        {
            // Fallback head when none is saved; it is not written back.
            m_curHeadID = 1005;
        }
        CurrentHeadID = new UniRx.ReactiveProperty<int>(m_curHeadID);

        int m_curAreaID;
        if (ES2.Exists("CurrentAreaID"))
        {
            m_curAreaID = ES2.Load<int>("CurrentAreaID");
        }
        else
        {
            m_curAreaID = 2005;
        }
        CurrentAreaID = new UniRx.ReactiveProperty<int>(m_curAreaID);

        // -1 is the fallback when no path id is saved.
        int m_curPathID = -1;
        if (ES2.Exists("CurrentPathID"))
        {
            m_curPathID = ES2.Load<int>("CurrentPathID");
        }
        CurrentPathID = new UniRx.ReactiveProperty<int>(m_curPathID);

        int currentColor = 4005;
        if (ES2.Exists("CurrentPathColor"))
        {
            currentColor = ES2.Load<int>("CurrentPathColor");
        }
        CurrentPathColor = new UniRx.ReactiveProperty<int>(currentColor);


        // Falls back to the current moment when unsaved, and does not write that default back.
        DateTime giftGetTime = DateTime.Now;
        if (ES2.Exists("GiftGetTime"))
        {
            giftGetTime = ES2.Load<DateTime>("GiftGetTime");
        }
        GiftGetTime = new UniRx.ReactiveProperty<DateTime>(giftGetTime);

        // Without a saved flag, the value is true once the deadline has passed. On a first launch
        // GiftGetTime was just set from DateTime.Now, and the second reading is normally not
        // earlier, so the flag usually starts true.
        bool giftpackageGet = false;
        if (ES2.Exists("GiftPaackageGet"))
        {
            giftpackageGet = ES2.Load<bool>("GiftPaackageGet");
        }else
        {
            //如果时间结束
            if(DateTime.Now>=GiftGetTime.Value)
            {
                giftpackageGet = true;
            }
        }
        GiftPaackageGet = new UniRx.ReactiveProperty<bool>(giftpackageGet);


        // Must load before EggList, whose default excludes every bought ID.
        List<string> eggBuyList = new List<string>();
        if (ES2.Exists("EggBuyList"))
        {
            eggBuyList = ES2.LoadList<string>("EggBuyList");
        }
        EggBuyList = eggBuyList;




        // A saved list is used as is. Otherwise every configured egg not in EggBuyList is added.
        List<string> eggList = new List<string>();
        if (ES2.Exists("EggList"))
        {
            eggList = ES2.LoadList<string>("EggList");
            
        }else
        {
            for (int i = 0; i < MyinfoData.gameData._EggAwardConfigure.Length; i++)
            {
                if (!EggBuyList.Contains(MyinfoData.gameData._EggAwardConfigure[i].EggID))
                {
                    eggList.Add(MyinfoData.gameData._EggAwardConfigure[i].EggID);
                }
            }
        }
        EggList = eggList;


        int eggscore = 0;
        if (ES2.Exists("EggScore"))
        {
            eggscore = ES2.Load<int>("EggScore");
        }
        EggScore = new UniRx.ReactiveProperty<int>(eggscore);


        // Sorts every remaining egg into a pool by the quality of the skin it awards. The award
        // id's first digit picks the head, area or path list, the same rule UnLockSkin uses, so
        // those lists must already be assigned. An egg whose quality comes out None, or whose id
        // starts with another digit, goes into no pool.
        List<string> eggGeneralList = new List<string>();
        List<string> highList = new List<string>();
        List<string> rareList = new List<string>();
        List<string> epicList = new List<string>();
        for (int i = 0; i < EggList.Count; i++)
        {
            SkinQuality quality = SkinQuality.None;
            // int.Parse of AwardID, so a non-numeric AwardID throws and stops Init.
            int skinid = int.Parse(MyinfoData.getEggAwardConfigure(EggList[i]).AwardID);
            if (skinid.ToString().Substring(0, 1) == "1")
            {
                quality = GetHeadSkin(skinid).skinQuality;

            }
            else if (MyinfoData.getEggAwardConfigure(EggList[i]).AwardID.Substring(0, 1) == "2")
            {
                quality = GetAreaSkin(skinid).skinQuality;

            }
            else if (MyinfoData.getEggAwardConfigure(EggList[i]).AwardID.Substring(0, 1) == "3")
            {
                quality = GetPathSkin(skinid).skinQuality;
            }
            switch (quality)
            {
                case SkinQuality.None:
                    break;
                case SkinQuality.General:
                    eggGeneralList.Add(EggList[i]);
                    break;
                case SkinQuality.High:
                    highList.Add(EggList[i]);
                    break;
                case SkinQuality.Rare:
                    rareList.Add(EggList[i]);
                    break;
                case SkinQuality.Epic:
                    epicList.Add(EggList[i]);
                    break;
                default:
                    break;
            }
        }
        // Replaces the field lists, so all four pools reflect only the eggs left in EggList this
        // launch.
        EggGeneralList = eggGeneralList;
        EggHighList = highList;
        EggRareList = rareList;
        EggEpicList = epicList;


        // Session state, always reset here and never loaded.
        CurrentGameStatuType = new UniRx.ReactiveProperty<GameStatusType>(GameStatusType.none);
        CurrentGameModel = new UniRx.ReactiveProperty<GameModel>(GameModel.None);
        CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Menu);
        // Maps each evtGameCtrl event to session state. Most cases record the event type through
        // SetCurrentGameStatuType and set CurrentGameStatu to Game or Menu. reviveToGame and
        // reStartGame only set Game and leave CurrentGameStatuType as it was. Only startGame with
        // the mode already Endless starts the minute timer, so CurrentGameModel must be set before
        // startGame is raised.
        GameEvent.evtGameCtrl.AddListener((value =>
        {
            switch (value)
            {
                case GameStatusType.none:
                    break;
                case GameStatusType.startGame:
                    
                    SetCurrentGameStatuType(GameStatusType.startGame);
                    //各游戏模式入口
                    GA_Ctrl.GA_EVENT("GamePlay", "FirstGamePlayNumber", "FirstGamePlayTime");
                    // Assigns a new ReactiveProperty object to CurrentGameStatu rather than
                    // setting Value on the existing one; every case below does the same.
                    CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Game);
                   

                    switch (CurrentGameModel.Value)
                    {
                        case GameModel.None:
                            break;
                        case GameModel.Endless:
                            // Starts the endless timer; stopping it is left to StopEndlessTime,
                            // which this listener never calls.
                            StartEndlessTime();//开始计时
                            
                            break;
                        case GameModel.Battlegrounds:
                            
                            break;
                        case GameModel.Props:
                           
                            break;
                        default:
                            break;
                    }
                    break;
                case GameStatusType.inGaming:
                    SetCurrentGameStatuType(GameStatusType.inGaming);
                    CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Game);
                    break;
                case GameStatusType.reviveToGame:
                    CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Game);
                    break;
                case GameStatusType.reStartGame:
                    // Sends the same analytics event as startGame, but does not start the endless
                    // timer.
                    GA_Ctrl.GA_EVENT("GamePlay", "FirstGamePlayNumber", "FirstGamePlayTime");
                    CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Game);
                    switch (CurrentGameModel.Value)
                    {
                        case GameModel.None:
                            break;
                        case GameModel.Endless:
                            break;
                        case GameModel.Battlegrounds:
                            break;
                        case GameModel.Props:
                            break;
                        default:
                            break;
                    }
                    break;
                case GameStatusType.gotoReviveUI:
                    SetCurrentGameStatuType(GameStatusType.gotoReviveUI);
                    CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Game);
                    switch (CurrentGameModel.Value)
                    {
                        case GameModel.None:
                            break;
                        case GameModel.Endless:
                            break;
                        case GameModel.Battlegrounds:
                            break;
                        case GameModel.Props:
                            break;
                        default:
                            break;
                    }
                    break;
                case GameStatusType.gotoGameOverUI:
                    SetCurrentGameStatuType(GameStatusType.gotoGameOverUI);
                    CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Game);
                    break;
                case GameStatusType.gotoMainUI:
                    SetCurrentGameStatuType(GameStatusType.gotoMainUI);
                    // gotoMainUI and firstGotoMainUI are the only events here that switch back to
                    // Menu.
                    CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Menu);
                    break;
                case GameStatusType.firstGotoMainUI:
                    SetCurrentGameStatuType(GameStatusType.firstGotoMainUI);
                    CurrentGameStatu = new UniRx.ReactiveProperty<GameOrMenu>(GameOrMenu.Menu);
                    break;
                default:
                    break;
            }
            
        }));

        #region 订阅相关

        //判断是否是第一次登陆
        if (ES2.Exists("IsFirstLogin"))
        {
            // Only the key's presence matters. Once it exists the flag loads as false, even if
            // SetIsFirstLogin saved true; the first run saves true so later runs find the key.
            IsFirstLogin = new UniRx.ReactiveProperty<bool>(false);
        }
        else
        {
            IsFirstLogin = new UniRx.ReactiveProperty<bool>(true);
            ES2.Save(IsFirstLogin.Value, "IsFirstLogin");
        }



        // Unlike the earlier blocks, this one and the next five write their default back
        // immediately when the key is missing.
        if (ES2.Exists("CurrentAIRank"))
        {
            CurrentAIRank = new UniRx.ReactiveProperty<int>(ES2.Load<int>("CurrentAIRank"));
        }
        else
        {
            CurrentAIRank = new UniRx.ReactiveProperty<int>(0);
            ES2.Save(CurrentAIRank.Value, "CurrentAIRank");
        }



        if (ES2.Exists("IsSubscribeSuit"))
        {
            IsSubscribeSuit = new UniRx.ReactiveProperty<bool>(ES2.Load<bool>("IsSubscribeSuit"));
        }
        else
        {
            IsSubscribeSuit = new UniRx.ReactiveProperty<bool>(false);
            ES2.Save(IsSubscribeSuit.Value, "IsSubscribeSuit");
        }


        if (ES2.Exists("SubscribeSuitIndex"))
        {
            SubscribeSuitIndex = new UniRx.ReactiveProperty<int>(ES2.Load<int>("SubscribeSuitIndex"));
        }
        else
        {
            // -1 is saved as the fallback index the first time the key is missing.
            SubscribeSuitIndex = new UniRx.ReactiveProperty<int>(-1);
            ES2.Save(SubscribeSuitIndex.Value, "SubscribeSuitIndex");
        }



        if (ES2.Exists("eggGetDay"))
        {
            eggGetDay = new UniRx.ReactiveProperty<DateTime>(ES2.Load<DateTime>("eggGetDay"));
        }
        else
        {
            // Today's date is saved as the fallback on first launch.
            eggGetDay = new UniRx.ReactiveProperty<DateTime>(DateTime.Today);
            ES2.Save(eggGetDay.Value, "eggGetDay");
        }


        if (ES2.Exists("eggCountEveryDay"))
        {
            eggCountEveryDay = new UniRx.ReactiveProperty<int>(ES2.Load<int>("eggCountEveryDay"));
        }
        else
        {
            eggCountEveryDay = new UniRx.ReactiveProperty<int>(0);
            ES2.Save(eggCountEveryDay.Value, "eggCountEveryDay");
        }

        //红点
        if (ES2.Exists("skinToEggDay"))
        {
            skinToEggDay = new UniRx.ReactiveProperty<bool>(ES2.Load<bool>("skinToEggDay"));
        }
        else
        {
            skinToEggDay = new UniRx.ReactiveProperty<bool>(false);
            ES2.Save(skinToEggDay.Value, "skinToEggDay");
        }
        
        // IsSubscribeOpen and CurSelSuit load the earlier way, without saving their defaults.
        int isSubscribeOpen = 0;
        if (ES2.Exists("IsSubscribeOpen"))
        {
            isSubscribeOpen = ES2.Load<int>("IsSubscribeOpen");
        }
        IsSubscribeOpen = new UniRx.ReactiveProperty<int>(isSubscribeOpen);


        int curSelSuit = -1;
        if (ES2.Exists("CurrentSelectedSuit"))
        {
            curSelSuit = ES2.Load<int>("CurrentSelectedSuit");
        }
        CurSelSuit = new UniRx.ReactiveProperty<int>(curSelSuit);

        #endregion

    }

    /// <summary>
    /// Maps the config's rarity label to one of four qualities. Unrecognised text gives None, which
    /// Init's egg sorting then leaves out of every pool.
    /// </summary>
    private SkinQuality GetSkinQuality(string quality)
    {
        SkinQuality result = SkinQuality.None;
        if(quality == "普通")
        {
            result = SkinQuality.General;
        }else if(quality == "高级")
        {
            result = SkinQuality.High;
        }else if(quality == "稀有")
        {
            result = SkinQuality.Rare;
        }else if(quality == "史诗")
        {
            result = SkinQuality.Epic;
        }
        return result;
    }
    /// <summary>
    /// Maps the config's price-type label: two labels are recognised, and everything else becomes
    /// None.
    /// </summary>
    private PriceType GetPriceType(string type)
    {
        PriceType result = PriceType.None;
        if(type == "金币")
        {
            result = PriceType.Coin;
        }else if(type == "现金")
        {
            result = PriceType.PayFor;
        }else
        {
            result = PriceType.None;
        }
        return result;
    }
    /// <summary>
    /// Exact match against a single label; any other text means not owned.
    /// </summary>
    private bool IsOwn(string s)
    {
        if(s == "是")
        {
            return true;
        }else
        {
            return false;
        }
    }
}
