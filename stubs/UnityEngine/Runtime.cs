// Stand-in for the engine's runtime services: UnityEngine.Time (follows Engine.Step's fixed clock),
// Random (seedable; from the GAME_SEED setting at the start), Application (language and network
// from the GAME_LANGUAGE and GAME_NETWORK settings; OpenURL prints the address), Screen (settable size, portrait 1080x1920 by default),
// Input (no device: only the host's Press touches the screen) and Debug (to standard output).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float realtimeSinceStartup { get { return (float)now; } }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        // Seeded from the GAME_SEED setting when it is given, so that a run can be repeated.
        static System.Random rng = Environment.GetEnvironmentVariable("GAME_SEED") is string seed ? new System.Random(int.Parse(seed)) : new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        public static float value { get { return (float)rng.NextDouble(); } }

        // Max is exclusive.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        // Max is inclusive.
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }

        public static Quaternion rotation
        {
            get
            {
                Vector3 axis = insideUnitSphere;
                if (axis.sqrMagnitude < 1E-06f)
                    axis = Vector3.up;
                return Quaternion.AngleAxis(Range(0f, 360f), axis);
            }
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static bool isEditor { get { return false; } }
        /// <summary>
        /// This stub always reports Android, whereas Unity reports the platform the player actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; }

        // GAME_LANGUAGE: a SystemLanguage name; English by default.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
                if (string.IsNullOrEmpty(s))
                    return SystemLanguage.English;
                SystemLanguage lang;
                return Enum.TryParse(s, true, out lang) ? lang : SystemLanguage.Unknown;
            }
        }

        // GAME_NETWORK: "none" = not reachable, "carrier" = mobile data, otherwise local network.
        public static NetworkReachability internetReachability
        {
            get
            {
                string s = (Environment.GetEnvironmentVariable("GAME_NETWORK") ?? "").ToLowerInvariant();
                if (s == "none")
                    return NetworkReachability.NotReachable;
                if (s == "carrier")
                    return NetworkReachability.ReachableViaCarrierDataNetwork;
                return NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("OpenURL: " + url);
        }

        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            // The callback runs at once with a fixed id and tracking on, before the method
            // returns; Unity answers later.
            delegateMethod("stand-in-ad-id", true, null);
            return true;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum KeyCode
    {
        None = 0,
        A = 97,
        C = 99
    }

    public static class Input
    {
        static int pressFrame = -1;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// No key ever counts as pressed here, unlike Unity, which reads the keyboard.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == pressFrame; }

        // The host's touch: the screen is pressed at this point during the next frame.
        public static void Press(Vector2 position)
        {
            mousePosition = new Vector3(position.x, position.y, 0f);
            pressFrame = Time.frameCount + 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        /// <summary>
        /// Warnings and errors go to standard output just as Log does, with no log type of their
        /// own, whereas Unity tags them as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Out.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.Out.WriteLine(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            // The stand-in's reflection frames are left out.
            List<string> frames = new List<string>();
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))
                if (!line.Contains(" InvokeStub_") && !line.Contains(" System.Reflection."))
                    frames.Add(line.TrimEnd('\r'));
            Console.Out.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" + string.Join("\n", frames));
        }
    }
}
