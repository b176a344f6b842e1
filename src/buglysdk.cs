using UnityEngine;

/// <summary>
/// Registers Bugly in Start, so exceptions thrown before this runs are not reported.
/// </summary>
public class buglysdk : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //Bugly日志是否开启 
        BuglyAgent.ConfigDebugMode(false);
        //Bugly初始化 
        BuglyAgent.InitWithAppId(Config_Android.BUGLY_ID);
        //开启异常捕获上报 
        BuglyAgent.EnableExceptionHandler();
    }




    // Update is called once per frame
    void Update()
    {

    }


}
