/*
 * Records a trail of named game-flow steps, each with the seconds since the previous step, and
 * posts it as a form to a remote endpoint together with a day count and a daily launch count.
 * Start registers the component as the static Instance and records a first step. AddFlowData
 * appends to the static lastVaule string. PostEventFlow reads that string when the app pauses
 * after at least five seconds in the foreground, and a coroutine sends it. The launch counter and
 * the first-post day are kept in PlayerPrefs.
 */
using Facebook.Unity;
using System;
using System.Collections;
using UnityEngine;

public class FlowData
{
    public string key;
    public string value;

    public FlowData(string key, string value)
    {
        this.key = key;
        this.value = value;
    }
}

public class FlowAnalytics : MonoBehaviour
{
    static string flowUrl = "http://console.example/event/user_behavior";

    public static long lastTimeSec = 0;

    /// <summary>
    /// Holds the accumulated trail as "step|gapSeconds_" pieces; while it is empty, the next step
    /// also updates the launch counter.
    /// </summary>
    public static string lastVaule = string.Empty;
    public static int maxVauleLen = 200;

    int launchTimes;

    public static FlowAnalytics Instance;

    string flowAppId;
    string device_id;

    private DateTime startTime;

    void Start()
    {
        Instance = this;
        flowAppId = Config_Android.APP_ID;

        Instance.GA_EVENT_GAME_FLOW("aa");
    }

    public void GA_EVENT_GAME_FLOW(string flow)
    {
        AddFlowData(flow);
    }

    public void AddFlowData(string flow)
    {
        if (lastVaule.Length == 0)
        {
            var daystr = PlayerPrefs.GetString("launchTimesDay");
            // The count resets to 0 when no day is stored or the stored midnight is more than
            // 86400 seconds before today's, and otherwise increments; a day stored exactly
            // yesterday (a difference of 86400) still increments.
            if (string.IsNullOrEmpty(daystr) || (!string.IsNullOrEmpty(daystr) && (Utilities.TotalSeconds(DateTime.Today) - long.Parse(daystr)) > 1 * 24 * 3600))
            {
                launchTimes = 0;
                PlayerPrefs.SetString("launchTimesDay", Utilities.TotalSeconds(DateTime.Today).ToString());
            }
            else
            {
                launchTimes = PlayerPrefs.GetInt("flowlaunchTimes", 0) + 1;
            }

            PlayerPrefs.SetInt("flowlaunchTimes", (launchTimes));
        }

        // The first step gets a gap of 0 and later steps get whole seconds since the previous one,
        // so steps at 100 s and 130 s give "aa|0_b|30_".
        long gapSec = 0;
        if (lastTimeSec != 0)
        {
            gapSec = Utilities.TotalSeconds(DateTime.UtcNow) - lastTimeSec;
        }

        lastTimeSec = Utilities.TotalSeconds(DateTime.UtcNow);
        string lastflowdata = flow + "|" + gapSec + "_";
        lastVaule += lastflowdata;

    }

    public void PostEventFlow()
    {
        // Nothing is posted while AdMgr.GA_Flow_Switch is 0 or before any step is recorded.
        if (AdMgr.GA_Flow_Switch == 0)
            return;

        if (lastVaule.Length == 0)
            return;

        var daystr = PlayerPrefs.GetString("LoginDayTime");

        if (string.IsNullOrEmpty(daystr))
        {
            daystr = Utilities.TotalSeconds(DateTime.Today).ToString();
            PlayerPrefs.SetString("LoginDayTime", daystr);
        }

        // Counts whole days since LoginDayTime was first stored; both values are midnights, so a
        // stored day two days back gives 172800 / 24 / 3600 = 2.
        int daycount = (int)((Utilities.TotalSeconds(DateTime.Today) - long.Parse(daystr)) / 24 / 3600);

        StartCoroutine(LogEventProcess(daycount, launchTimes));
    }

    private IEnumerator LogEventProcess(int daycount, int opencount)
    {
        WWWForm form = new WWWForm();
        var device_id = PlayerPrefs.GetString("HwAnalyticsID");

        form.AddField("device_id", device_id);
        form.AddField("day_count", daycount);
        form.AddField("app_id", flowAppId);
        form.AddField("open_count", launchTimes);

        var appversion = UserAttribute.app_version == null ? string.Empty : UserAttribute.app_version;
        
        form.AddField("app_version",appversion);


        Debug.LogError("lastVaule = " + lastVaule);
        Debug.LogError("launchTimes = " + launchTimes);
        Debug.LogError("daycount = " + daycount);
        Debug.LogError("app_version = " + appversion);

        form.AddField("parameters", lastVaule);
        
        WWW newUrl = new WWW(flowUrl, form);

        // Yielding the WWW waits until the request finishes before its text is read; the response
        // is only logged.
        yield return newUrl;
        string configStr = newUrl.text;
        Debug.Log("analytic content:" + configStr);

    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // startTime is set only on resume, so before any resume it holds DateTime's default,
            // the difference is huge and the first pause posts.
            if ((DateTime.Now - startTime).TotalSeconds >= 5)
            {
                PostEventFlow();
            }
        }
        else
        {
            startTime = DateTime.Now;
        }
    }
}
