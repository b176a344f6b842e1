/*
 * Runs the settings panel: toggles for audio and vibration, a choice between swipe and joystick
 * control, and a restore-data button, all writing through GlobalPersistanceData. Start wires the
 * buttons and subscribes to the audio setting, then calls init to match the icons and selection
 * marks to the stored values. Show and Hide act through the static instance set in Awake rather
 * than through this.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;

public class SettingUICtrl : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it holds the last SettingUICtrl to wake.
    /// </summary>
    public static SettingUICtrl instance;

    public CanvasGroup cg;
    public Button CloseBtn;
    public Button OpenBtn;
    public GameObject restore_store;
    public CanvasGroup DataInfo;

    public Button VibrateBtn;
    public Button AudioBtn;

    public Image audioImg;
    public Image vibrateImg;
    /// <summary>
    /// In both sprite arrays, index 0 is the enabled icon and index 1 the disabled one, as used in
    /// Start and init.
    /// </summary>
    public Sprite[] audioSprites;
    public Sprite[] vibrateSprites;

    public Button SwipeBtn;
    public Button joystickBtn;

    public Image swipeSel;
    public Image joyStickSel;


    void Awake() {
        instance = this;
    }

    void Start() {
        restore_store.SetActive(false);
        restore_store.GetComponent<Button>().onClick.AddListener(RestoreData);
        AddEvent();

        SwipeBtn.onClick.AddListener(() => {
            GA_Ctrl.GA_EVENT("SetScreen", "Control", "Touch");
            GlobalPersistanceData.SethandModel(HandleModel.Swipe);
            swipeSel.gameObject.SetActive(true);
            joyStickSel.gameObject.SetActive(false);
        });

        joystickBtn.onClick.AddListener(() => {
            GA_Ctrl.GA_EVENT("SetScreen", "Control", "handle");
            GlobalPersistanceData.SethandModel(HandleModel.LeftHand);
            swipeSel.gameObject.SetActive(false);
            joyStickSel.gameObject.SetActive(true);
        });

        // A ReactiveProperty pushes its current value on subscription, so the audio value and
        // music mute state are applied at once and again on each change, including those made by
        // AudioBtn.
        GlobalPersistanceData.Instance.AudioPlay.Subscribe((value) => {
            if (value) {
                GlobalPersistanceData.SetAudioValue(1);
                MusicCtrl.UnMute();
            } else {
                GlobalPersistanceData.SetAudioValue(0);
                MusicCtrl.Mute();
            }

        });

        // Each toggle reads the stored value and writes its opposite, updating the icon directly
        // rather than through a subscription.
        VibrateBtn.onClick.AddListener(() => {
            if (GlobalPersistanceData.Instance.VibratePlay.Value) {
                GlobalPersistanceData.SetVibratePlay(false);
                vibrateImg.sprite = vibrateSprites[1];
            } else {
                GlobalPersistanceData.SetVibratePlay(true);
                vibrateImg.sprite = vibrateSprites[0];
            }
        });

        AudioBtn.onClick.AddListener(() => {
            if (GlobalPersistanceData.Instance.AudioPlay.Value) {
                GlobalPersistanceData.SetAudioPlay(false);
                audioImg.sprite = audioSprites[1];
            } else {
                GlobalPersistanceData.SetAudioPlay(true);
                audioImg.sprite = audioSprites[0];
            }
        });

        init();
    }

    /// <summary>
    /// A HandModel other than Swipe or LeftHand leaves both selection marks unchanged.
    /// </summary>
    private void init() {
        if (GlobalPersistanceData.Instance.HandModel.Value == HandleModel.Swipe) {
            swipeSel.gameObject.SetActive(true);
            joyStickSel.gameObject.SetActive(false);
        } else if (GlobalPersistanceData.Instance.HandModel.Value == HandleModel.LeftHand) {
            swipeSel.gameObject.SetActive(false);
            joyStickSel.gameObject.SetActive(true);
        }

        if (GlobalPersistanceData.Instance.AudioPlay.Value) {
            audioImg.sprite = audioSprites[0];
        } else {
            audioImg.sprite = audioSprites[1];
        }

        if (GlobalPersistanceData.Instance.VibratePlay.Value) {
            vibrateImg.sprite = vibrateSprites[0];
        } else {
            vibrateImg.sprite = vibrateSprites[1];
        }
    }

    private void Update() {
    }

    /// <summary>
    /// Fades in over half a second but enables input at once.
    /// </summary>
    public void Show() {
        GA_Ctrl.GA_EVENT("HomeScreen", "Set");
        instance.cg.DOFade(1, 0.5f);
        instance.cg.interactable = true;
        instance.cg.blocksRaycasts = true;
    }

    /// <summary>
    /// Killing the tween first stops a running fade-in from raising alpha again after it is set to
    /// 0.
    /// </summary>
    public void Hide() {
        instance.cg.DOKill();
        instance.cg.alpha = 0;
        instance.cg.interactable = false;
        instance.cg.blocksRaycasts = false;
    }

	private void AddEvent()
	{
        OpenBtn.onClick.AddListener(Show);
        CloseBtn.onClick.AddListener(Hide);
	}

	private void RemoveEvent()
	{
        OpenBtn.onClick.RemoveListener(Show);
        CloseBtn.onClick.RemoveListener(Hide);
        restore_store.GetComponent<Button>().onClick.RemoveListener(RestoreData);
    }

	/// <summary>
	/// Runs the synchronisation, then shows the DataInfo notice for two seconds through ShowInfo.
	/// </summary>
	public void RestoreData() {

        SomeClass.SynchronizeData();

        StartCoroutine(ShowInfo());
    }

    IEnumerator ShowInfo() { 
        DataInfo.alpha = 1;
        yield return new WaitForSeconds(2);
        DataInfo.alpha = 0;
    }

    /// <summary>
    /// Removes the button listeners added in Start and AddEvent.
    /// </summary>
    private void OnDestroy() {
        RemoveEvent();
    }


}
