/*
 * Collects device details and an identifier, then posts analytics events as form data to the
 * configured endpoint. Awake loads or requests the device identifier, and Start waits two seconds
 * before reading device details from a Java helper. Only after that is isInit set and the launch
 * event logged. LogEvent sends an event right away when the network is reachable, the identifier
 * is known and setup has finished; otherwise it queues the event in analyitcDatas, which Update
 * drains once those conditions hold. Pause and resume report session time and repeat the launch
 * event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class UserAttribute : MonoBehaviour
{
    public static string app_version = string.Empty;
    string country;
    string device_type;
    string device_size;
    string device_model;
    string platform_version;
    string language;
    string device_id;

    public List<AnalyitcData> analyitcDatas;
    DateTime startTime;
    bool isInit;
    bool isSendLanuchEvent = false;
    void Awake()
    {
        analyitcDatas = new List<AnalyitcData>();
        startTime = DateTime.Now;
        // A stored identifier from an earlier run skips the asynchronous request. The callback
        // saves whatever it obtains under the same key, so later launches reuse it.
        device_id =  PlayerPrefs.GetString("HwAnalyticsID");
        if (string.IsNullOrEmpty(device_id))
        {
            // The callback may arrive after Start, so device_id can still be empty while events
            // are logged; such events wait in the queue.
            Application.RequestAdvertisingIdentifierAsync(

            (string advertisingId, bool trackingEnabled, string error) =>
                {
                    Debug.Log("advertisingId " + advertisingId + " " + trackingEnabled + " " + error);

                    if (error == null)
                    {
                        device_id = advertisingId;
                    }
                    else
                    {
                        // When the advertising ID request reports an error, the identifier comes
                        // from the Java helper's getUniqueId, called with the application context.
                        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
                        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
                        AndroidJavaClass jc = new AndroidJavaClass("com.hwanalytics.HwAnalyticsTools");
                        device_id = jc.CallStatic<string>("getUniqueId", context);
                    }
                     PlayerPrefs.SetString("HwAnalyticsID", device_id);
                }
            );
        }
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine("GetDeviceInfo");
    }

    /// <summary>
    /// Waits two seconds, then fills the device fields from static Java helper calls, some of which
    /// need the application context. Setting isInit afterwards lets LogEvent and Update start
    /// sending.
    /// </summary>
    IEnumerator GetDeviceInfo()
    {
        yield return new WaitForSeconds(2.0f);
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass jc = new AndroidJavaClass("com.hwanalytics.HwAnalyticsTools");
        country = jc.CallStatic<string>("GetCountry");
        app_version = jc.CallStatic<string>("GetAppVersion", context);
        device_type = jc.CallStatic<string>("GetDeviceType");
        device_size = jc.CallStatic<string>("GetDeviceSize", context);
        device_model = jc.CallStatic<string>("GetSystemModel");
        platform_version = jc.CallStatic<string>("GetSystemVersion");
        language = jc.CallStatic<string>("GetLanguage");

        Debug.Log("hwanalytics country = " + country + ",app_version = " + app_version + ",device_type = " + device_type
            + ",device_size = " + device_size + ",device_model = " + device_model + ",platform_version = " + platform_version + ",language = " + language + ",device_id = " + device_id);

        isInit = true;

        // The flag stops the launch event from being sent here a second time if a resume in
        // OnApplicationPause already sent it.
        if (!isSendLanuchEvent)
        {
            isSendLanuchEvent = true;
            LogEvent(HwAnalyticEventType.basic, HwConst.lanuchkey);
        }

    }


    /// <summary>
    /// Wraps the arguments in an AnalyitcData. Action and label default to empty strings, which are
    /// still posted as empty fields.
    /// </summary>
    public void LogEvent(HwAnalyticEventType eventType, string category, string action = "", string label = "")
    {
        AnalyitcData data = new AnalyitcData(category, action, label, eventType);

        // All three conditions are needed to send now; if any one fails, the event is queued for
        // Update to retry.
        if (Application.internetReachability != NetworkReachability.NotReachable && !string.IsNullOrEmpty(device_id) && isInit)
        {
            StartCoroutine(LogEventProcess(data));
        }
        else {
            analyitcDatas.Add(data);
        }
    }

    /// <summary>
    /// Builds a form from the device fields, the HwConst credentials and the event's category,
    /// action and label, then posts it and waits for the reply.
    /// </summary>
    IEnumerator LogEventProcess(AnalyitcData data) {
        string url = HwConst.BaseAnalyticsUrl;
        WWWForm form = new WWWForm();
        // If the helper gave no country, the value stored under Hw_CountryCode is used instead.
        if (string.IsNullOrEmpty(country)) {
            country = PlayerPrefs.GetString("Hw_CountryCode");
        }
        form.AddField("country", country);
        form.AddField("app_version", app_version);
        form.AddField("device_type", device_type);
        form.AddField("device_size", device_size);
        form.AddField("device_model", device_model);
        form.AddField("platform_version", platform_version);
        form.AddField("language", language);
        form.AddField("device_id", device_id);
        form.AddField("key", HwConst.appkey);
        form.AddField("app_id", HwConst.appid);
        form.AddField("category", data.category);
        form.AddField("action", data.action);
        form.AddField("label", data.label);
        Debug.Log("hwanalytics country = " + country + ",app_version = " + app_version + ",device_type = " + device_type
            + ",device_size = " + device_size + ",device_model = " + device_model + ",platform_version = " + platform_version + ",language = " + language + ",device_id = " + device_id);
        WWW newUrl = new WWW(url, form);
        yield return newUrl;
        // On a request error, only basic events go back on the queue for Update to resend; other
        // event types are dropped.
        if (data.eventType == HwAnalyticEventType.basic && newUrl.error!=null) {
            analyitcDatas.Add(data);
        }
        string configStr = newUrl.text;
        Debug.Log("analytic content:" + configStr);
    }

    /// <summary>
    /// While the queue has entries and sending is possible, starts a send for queued entries and
    /// removes them from the list, repeating the same checks for each entry.
    /// </summary>
    void Update() {
        if (analyitcDatas.Count > 0 && Application.internetReachability != NetworkReachability.NotReachable && isInit && !string.IsNullOrEmpty(device_id)) {
            for (int i = 0; i < analyitcDatas.Count; i++)
            {
                if (Application.internetReachability != NetworkReachability.NotReachable && isInit && !string.IsNullOrEmpty(device_id))
                {
                    StartCoroutine(LogEventProcess(analyitcDatas[i]));
                    analyitcDatas.RemoveAt(i);
                }
            }
        }
    }

    void OnApplicationPause(bool pause) {
        if (pause)
        {
            // Time is measured from startTime, which is set in Awake and reset only when a resume
            // sends a launch event. For example, pausing 4.5 s after start gives 4.5 ≥ 3, so a
            // usertime event with label 4.5 is logged; a pause after 2 s logs nothing.
            TimeSpan time = DateTime.Now - startTime;
            if (time.TotalSeconds >= 3)
            {
                LogEvent(HwAnalyticEventType.basic, HwConst.usertime, string.Empty, time.TotalSeconds.ToString());
            }
            Debug.LogError("进入后台");
        }
        else
        {
            Debug.LogError("进入前台");
            TimeSpan time = DateTime.Now - startTime;
            // A resume resends the launch event after at least 300 seconds, or if none has been
            // sent yet. For example, returning 420 s after startTime sends it and restarts the
            // timer, while returning after 120 s does not.
            if (time.TotalSeconds >= 5 * 60||!isSendLanuchEvent)
            {
                isSendLanuchEvent = true;
                LogEvent(HwAnalyticEventType.basic, HwConst.lanuchkey);
                startTime = DateTime.Now;
            }
        
        }
    }

}
/// <summary>
/// Holds one queued or in-flight event: the three form fields posted for it and its type, which
/// decides whether a failed post is retried.
/// </summary>
public class AnalyitcData {
    public string category;
    public string action;
    public string label;
    public HwAnalyticEventType eventType;

    public AnalyitcData(string category, string action, string label, HwAnalyticEventType eventType) {
        this.category = category;
        this.action = action;
        this.label = label;
        this.eventType = eventType;
    }
}
