/*
 * Sets up persistent audio. The first instance survives scene loads, spawns the MasterAudio and
 * playlist prefabs, applies the saved volume and then follows volume changes, while later copies
 * destroy themselves. Static helpers start a named playlist and mute or unmute everything through
 * MasterAudio.
 */
using System.Collections;
using UnityEngine;
using DarkTonic.MasterAudio;
using UniRx;
public class MusicCtrl : MonoBehaviour
{
    public static MusicCtrl Instance;
    public GameObject masterAudio;
    public GameObject playListCtrl;
    public static DarkTonic.MasterAudio.PlaylistController playlistController;
    private void Awake()
    {
        StopCoroutine("init");
        StartCoroutine("init");
    }
    IEnumerator init()
    {
        // Instance is set before the first yield, so a copy created later finds it and removes
        // itself.
        if (Instance)
        {
            Destroy(gameObject);
            yield break;
        }
        Instance = this;

        DontDestroyOnLoad(gameObject);
        Instantiate(masterAudio);
        var playlist = Instantiate(playListCtrl);
        playlistController = playlist.GetComponent<PlaylistController>();
        // PlaylistVolume is set only here; the subscription below updates the master levels, not
        // this value.
        playlistController.PlaylistVolume = GlobalPersistanceData.Instance.AudioValue.Value;
        MasterAudio.MasterVolumeLevel = GlobalPersistanceData.Instance.AudioValue.Value;
        MasterAudio.PlaylistMasterVolume = GlobalPersistanceData.Instance.AudioValue.Value;
        playlist.transform.parent = transform;
        // After one frame, Subscribe on the ReactiveProperty emits the current value at once and
        // then every later change.
        yield return null;
        GlobalPersistanceData.Instance.AudioValue.Subscribe((val) =>
        {
            MasterAudio.MasterVolumeLevel = val;
            MasterAudio.PlaylistMasterVolume = val;
        });
    }



    /// <summary>
    /// Needs init to have run first, because playlistController is null until then.
    /// </summary>
    public static void PlaylistPlay(string name)
    {
        playlistController.StartPlaylist(name);
    }


    public static void Mute()
    {
        MasterAudio.MuteEverything();
    }
    
    public static void UnMute()
    {
        MasterAudio.UnmuteEverything();
    }

}
