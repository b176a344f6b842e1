/*
 * Holds the analytics endpoint, the app credentials and the event category keys that UserAttribute
 * posts.
 */
using UnityEngine;

public class HwConst  {

    public static string usertime = "usertime";
    public static string lanuchkey = "applanuch";
    public static string BaseAnalyticsUrl = "http://analytics.example/event/data";
    public static string appid = "YOUR_APP_ID";
    public static string appkey = "YOUR_APP_KEY";

    

}
