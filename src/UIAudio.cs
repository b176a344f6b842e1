/*
 * Plays a tap sound for the Button or Toggle on the same object, at the world origin and at the
 * volume stored in AudioValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAudio : MonoBehaviour {

    public Button BTN;
    public Toggle TOG;
    public AudioClip TapAudio;  //Tap按钮音效


    public void Start()
    {
        // Overwrites any Inspector assignment; a missing component gives null, and that branch is
        // skipped.
        BTN = GetComponent<Button>();
        TOG = GetComponent<Toggle>();

        if (BTN)
        {
            BTN.onClick.AddListener(PlayAudio);
        }
        if (TOG)
        {
            // The sound plays on every toggle change, both on and off.
            TOG.onValueChanged.AddListener((va) =>
            {
                PlayAudio();
            });
        }
    }



    private  void PlayAudio()
    {
        AudioSource.PlayClipAtPoint(TapAudio, Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);
    }
}
