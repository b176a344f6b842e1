/*
 * Measures frames per second by counting Update calls over real-time windows of f_UpdateInterval
 * seconds, and shows the last rate in a Text each LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
public class FPS : MonoBehaviour
{
    public Text text;
    private float f_LastInterval;
    private int i_Frames;
    private float f_Fps;
    public float f_UpdateInterval=0.5f;
    void Start () 
    {
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
    }
    void Update () 
    {
        ++i_Frames;
        if ( Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval ) 
        {
            // Example: 30 frames in 0.6 s gives 50; both counters then restart.
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
        }
    }
    void LateUpdate()
    {
        text.text =f_Fps.ToString();
    }
}
