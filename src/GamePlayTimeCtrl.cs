/*
 * Runs two frame-based countdowns, one of 60 seconds of play and one of 30 seconds for ads, and
 * both drive the isShowAd flag that other code can read. Start links them to their triggers.
 * Setting isAdTimeStart to true stops every coroutine and starts the ad countdown. Game status
 * events start or stop the play countdown, but only while GlobalPersistanceData reports
 * IsFirstLogin as true. Each countdown clears isShowAd when it starts and sets it again once its
 * limit is reached.
 */
using UnityEngine;
using System.Collections;
using UniRx;


public class GamePlayTimeCtrl : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances leave it unchanged but stay active.
    /// </summary>
    public static GamePlayTimeCtrl instance;

    private float playTime;
    private float adTime;
    private float maxPlayTime = 60;
    private float maxAdTime = 30;
    /// <summary>
    /// Cleared while either countdown runs and set again when one reaches its limit; it stays false
    /// if a countdown is stopped before finishing.
    /// </summary>
    [HideInInspector]
    public bool isShowAd = true;
    /// <summary>
    /// Setting this to true restarts the ad countdown through the subscription in Start; setting it
    /// to false only logs.
    /// </summary>
    public ReactiveProperty<bool> isAdTimeStart = new ReactiveProperty<bool>(false);

    public void SetisAdTimeStart(bool value)
    {
        isAdTimeStart.Value = value;
    }

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }


    void Start()
    {
        isShowAd = true;
        // UniRx pushes the current value on subscribe, so this runs once at start with false and
        // starts nothing.
        isAdTimeStart.Subscribe((x) =>
        {
            Debug.LogError(233);

            if(x)
            {
                // Stopping all coroutines here also cancels a running play countdown.
                StopAllCoroutines();
                StartCoroutine(AdTimeCount());
            }

        });

        GameEvent.evtGameCtrl.AddListener((x) =>
        {
            switch(x)
            {

                case GameStatusType.none:
                    break;
                case GameStatusType.startGame:
                    if (GlobalPersistanceData.Instance.IsFirstLogin.Value)
                    {
                        // The string form is needed to stop a coroutine that was started by name;
                        // the restart resets playTime to zero.
                        StopCoroutine("PlayTimeCount");
                        StartCoroutine("PlayTimeCount");
                    }
                 
                    break;
                case GameStatusType.inGaming:
                    break;
                case GameStatusType.reviveToGame:
                    break;
                case GameStatusType.reStartGame:
                    if (GlobalPersistanceData.Instance.IsFirstLogin.Value)
                    {
                        StopCoroutine("PlayTimeCount");
                        StartCoroutine("PlayTimeCount");
                    }
                 
                    break;
                case GameStatusType.gotoReviveUI:

                    if (GlobalPersistanceData.Instance.IsFirstLogin.Value)
                    {
                        StopAllCoroutines();
                    }
                   
                    break;
                case GameStatusType.firstGotoMainUI:
                    if (GlobalPersistanceData.Instance.IsFirstLogin.Value)
                    {
                        StopAllCoroutines();
                    }
                    

                    break;
                case GameStatusType.gotoGameOverUI:
                    break;
                case GameStatusType.gotoMainUI:
                    break;
                default:
                    break;
            }

        });
    }

    IEnumerator PlayTimeCount()
    {
        playTime = 0;
        isShowAd = false;
        while (true)
        {
            // Uses scaled frame time, so counting halts while Time.timeScale is zero; at 60 frames
            // per second the 60-second limit takes about 3600 frames.
            playTime += Time.deltaTime;

            Debug.LogError(playTime);

            if (playTime >= maxPlayTime)
            {
                isShowAd = true;
                yield break;
            }
            yield return null;

        }
    }

    IEnumerator AdTimeCount()
    {
        adTime = 0;
        isShowAd = false;
        while (true)
        {
            adTime += Time.deltaTime;
            Debug.LogError(adTime);
            if (adTime >= maxAdTime)
            {
                isShowAd = true;
                yield break;
            }
            yield return null;
        }
    }

}
