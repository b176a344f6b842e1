// Stand-in for the device services (VibratorCtrl: the phone's vibrator; NotificationTools: local
// push notifications): there is no device, so the calls do nothing.
public class VibratorCtrl
{
    public static VibratorCtrl instance = new VibratorCtrl();

    public void playVibrator()
    {
    }
}

public class NotificationTools
{
    public static class Tools
    {
        public static void Init()
        {
        }
    }
}
