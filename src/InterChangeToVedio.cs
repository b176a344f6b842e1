/*
 * Decides whether a requested interstitial should be swapped for a rewarded video, and keeps the
 * daily counters for that rule in ES2 storage. Init must run first: it loads the last play time
 * and either resets the day's counters or reloads them. ShowInter asks IsChangeToVedio, then shows
 * a video or an interstitial, posts analytics and hands the callback to AdMgr. CloseGame writes
 * the counters and the current time back so the next Init can compare dates. All of this state
 * lives in one lazily created instance reached through Instace.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Profiling;

public class InterChangeToVedio
{
    private static InterChangeToVedio _instance;

    public static InterChangeToVedio Instace
    {
        get
        {
            if (_instance == null)
            {
                _instance = new InterChangeToVedio();
            }

            return _instance;
        }
    }

    public int todayWatchVedio; //看视频次数
    private float lastVedioDisSecond; //上次视频距离现在的时间
    public DateTime lastPlayVedioTime;
    private int todayChangeTimes; //今日变视频
    private DateTime lastPlayTime; //上次游戏时间
    public DateTime fistrEnterGame; //打开游戏时间
    public bool isSecondDay;

    public bool isFirst = false;

    public void Init()
    {
        isFirst = true;
        isSecondDay = false;
        lastPlayTime = TjTools.Instance.LoadES2<DateTime>("lastPlayTime", new DateTime());
        fistrEnterGame = System.DateTime.Now;
        // The date counts as new when any of year, month or day is larger, e.g. last play on the
        // 10th and now the 11th resets the counters; with no saved key lastPlayTime is year 1, so
        // a first launch also resets.
        if (System.DateTime.Now.Year > lastPlayTime.Year
            || System.DateTime.Now.Month > lastPlayTime.Month
            || System.DateTime.Now.Day > lastPlayTime.Day)
        {
            isSecondDay = true;
            todayWatchVedio = 0;
            todayChangeTimes = 0;

            // A year-1 time makes the elapsed-since-video gap huge, so that check in
            // IsChangeToVedio passes on a new day.
            lastPlayVedioTime = new DateTime();
        }
        else
        {
            todayWatchVedio = TjTools.Instance.LoadES2<int>("todayWatchVedio");
            todayChangeTimes = TjTools.Instance.LoadES2<int>("todayChangeTimes");

            lastPlayVedioTime = TjTools.Instance.LoadES2<DateTime>("lastPlayVedioTime");
        }

        Debug.LogFormat("todayWatchVedio:{0},todayChangeTimes:{1},lastPlayVedioTime:{2}", todayWatchVedio, todayChangeTimes,
            lastPlayVedioTime);
    }

    /// <summary>
    /// Also stores the seconds since the last video in lastVedioDisSecond as a side effect.
    /// </summary>
    public bool IsChangeToVedio()
    {
        lastVedioDisSecond = TjTools.Instance.GetSeconds(lastPlayVedioTime, System.DateTime.Now);
        Debug.LogFormat("IsRewardVideoAdLoaded:{0},lastVedioDisMinute:{1},todayChangeTimes:{2},lastPlayVedioTime:{3},firest:{4}", AdMgr.Instance.IsRewardVideoAdLoaded, lastVedioDisSecond, todayChangeTimes,lastPlayVedioTime,TjTools.Instance.GetSeconds(fistrEnterGame, System.DateTime.Now));
        // Every condition must hold: ad loaded, under 3 watches today, at least lastVideoWatchDis
        // minutes since Init and since the last video, and fewer swaps than
        // interChangeToVideoTimes; with lastVideoWatchDis 2 and the game opened 90 s ago, 90 < 120
        // gives false.
        if (AdMgr.Instance.IsRewardVideoAdLoaded
            && todayWatchVedio < 3
            && (int) TjTools.Instance.GetSeconds(fistrEnterGame, System.DateTime.Now) >= (AdMgr.lastVideoWatchDis * 60f)
            && lastVedioDisSecond >= (AdMgr.lastVideoWatchDis * 60f)
            && todayChangeTimes < AdMgr.interChangeToVideoTimes)
        {
            return true;
        }

        return false;
    }

    public void ShowInter(Action<bool> interAction)
    {
        if (IsChangeToVedio())
        {
            Debug.LogError("播放视频");
            // Counted before the ad is shown, whatever its outcome, so once the count reaches
            // interChangeToVideoTimes the swap stays off for the rest of the day.
            todayChangeTimes++;
            GA_Ctrl.GA_EVENT("Gameover", "i2v", "video");
            AdMgr.Instance.ShowReward(interAction);
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bn");
        }
        else
        {
            // Fallback path: logs the "inter" tag and flow step "bm" and passes the same callback
            // to the interstitial.
            if (AdMgr.Instance != null)
            {
                Debug.LogError("播放插屏");
                GA_Ctrl.GA_EVENT("Gameover", "i2v", "inter");
                AdMgr.Instance.ShowRealInterstitial(interAction);
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bm");
            }
        }
    }

    public void CloseGame()
    {
        ES2.Save<int>(todayWatchVedio, "todayWatchVedio");
        ES2.Save<DateTime>(lastPlayVedioTime, "lastPlayVedioTime");

        // Stamped at save time so the next Init compares today's date with the day the game was
        // closed.
        lastPlayTime = System.DateTime.Now;
        ES2.Save<int>(todayChangeTimes, "todayChangeTimes");
        ES2.Save<DateTime>(lastPlayTime, "lastPlayTime");
    }
}
