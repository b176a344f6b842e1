// Stand-in for DarkTonic's MasterAudio and PlaylistController: nothing is heard; the calls are
// accepted and the volumes, mute flag and started playlist are kept as given; muting and unmuting
// print one line.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static float MasterVolumeLevel { get; set; } = 1f;

        public static float PlaylistMasterVolume { get; set; } = 1f;

        public static bool MixerMuted { get; private set; }

        public static bool PlaySound3DAtVector3AndForget(string sType, Vector3 sourcePosition, float volumePercentage, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
        {
            return true;
        }

        public static void StopAllOfSound(string sType)
        {
        }

        public static void MuteEverything()
        {
            MixerMuted = true;
            Debug.Log("[audio stand-in] everything muted");
        }

        public static void UnmuteEverything()
        {
            MixerMuted = false;
            Debug.Log("[audio stand-in] everything unmuted");
        }
    }

    public class PlaylistController : MonoBehaviour
    {
        public float PlaylistVolume { get; set; } = 1f;

        public string PlaylistName { get; private set; }

        public bool StartPlaylist(string playlistName)
        {
            PlaylistName = playlistName;
            return true;
        }
    }
}
