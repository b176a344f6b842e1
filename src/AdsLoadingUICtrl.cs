/*
 * Shows a blocking overlay while a rewarded video ad loads, then plays the ad and hides the
 * overlay. Show makes the canvas group visible and starts a sprite animation. It also starts a
 * 5-second timeout and a coroutine that checks for the ad once per second. If the ad is ready
 * first, the coroutine cancels the timeout, shows the ad with the caller's callback and hides the
 * overlay. If the timeout fires first, the polling stops and the code either opens the network
 * settings panel when offline or shows a "not ready" hint for one second. Hide resets the canvas
 * group, disposes the timer and stops all coroutines, which also ends the animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using System;
using UnityEngine.SceneManagement;


public class AdsLoadingUICtrl : MonoBehaviour
{

    public CanvasGroup cg;
    public Image animImage;
    public List<Sprite> animList;
    public Text hintText;
    /// <summary>
    /// Assigned in Start, so this stays null until the component has run its first frame.
    /// </summary>
    public static AdsLoadingUICtrl Instance;
    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// The pending timeout, kept so that Show, Hide and a loaded ad can cancel it before it shows
    /// the hint.
    /// </summary>
    private IDisposable timerWait;
    bool isPlayAnim;

    public void Show(Action<bool> rewardAction)
    {
        // Resets the label to text 106 on every Show, since ShowHint may have switched it to 111.
        hintText.GetComponent<TextViewCtrl>().SetID(106);
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
        if (animImage != null && animList.Count > 0)
        {
            isPlayAnim = true;
            StartCoroutine(AnimSpriteSwitch(animImage, animList));
        }
        // Disposing any earlier timer keeps a repeated Show from leaving two timeouts running.
        if (timerWait != null)
        {
            timerWait.Dispose();
            timerWait = null;
        }

        timerWait = Observable.Timer(TimeSpan.FromSeconds(5))
            .Subscribe(x =>
            {
                ShowHint();
            });
        // Started by its string name so that ShowHint can stop it with
        // StopCoroutine("IsRewardReady"), which only matches coroutines started by name.
        StartCoroutine("IsRewardReady", rewardAction);
    }

    void ShowHint()
    {
        // Stops the poll, so the ad is not shown after the "not ready" hint.
        StopCoroutine("IsRewardReady");
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Hide();
            NetSettingUICtrl.Instance.Show();
        }
        else
        {
            hintText.GetComponent<TextViewCtrl>().SetID(111);
            // The hint stays visible for one second before the overlay hides.
            Observable.Timer(TimeSpan.FromSeconds(1))
            .Subscribe(x =>
            {
                Hide();
            });
        }         
    }

    private void ToSetting()
    {
        // Builds an Intent with the system settings action and starts it from Unity's current
        // activity, so it needs the Android Java classes at runtime.
        AndroidJavaClass intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject setting = new AndroidJavaObject("android.content.Intent");
        setting.Call<AndroidJavaObject>("setAction", "android.settings.SETTINGS");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("startActivity", setting);   
    }

    void Hide()
    {        
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        isPlayAnim = false;
        if (timerWait != null)
        {
            timerWait.Dispose();
            timerWait = null;
        }
        StopAllCoroutines();
    }

    /// <summary>
    /// Advances one sprite every three frames and wraps to 0 after the last one, so with 4 sprites
    /// the order is 1, 2, 3, 0, 1 and so on. The loop ends once Hide clears isPlayAnim or stops the
    /// coroutine.
    /// </summary>
    IEnumerator AnimSpriteSwitch(Image image, List<Sprite> list)
    {
        int i = 0;
        while (true)
        {
            if (!isPlayAnim)
            {
                yield break;
            }

            if (i < list.Count - 1)
            {
                i++;
            }
            else
            {
                i = 0;
            }
            image.sprite = list[i];
            yield return null;
            yield return null;
            yield return null;
        }
    }

    /// <summary>
    /// Once the ad is loaded, this cancels the timeout, shows the ad and passes the result to
    /// rewardAction if there is one. It then calls Hide, whose StopAllCoroutines ends this loop.
    /// </summary>
    IEnumerator IsRewardReady(Action<bool> rewardAction)
    {
        while (true)
        {
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                if (timerWait != null)
                {
                    timerWait.Dispose();
                    timerWait = null;
                }

                AdMgr.Instance.ShowReward(delegate (bool video)
                {
                    if (rewardAction != null)
                    {
                        rewardAction(video);
                    }
                });
                Hide();
            }
            yield return new WaitForSeconds(1);
        }
    }


}
