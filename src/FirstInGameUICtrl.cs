/*
 * Shows a loading bar that fills over 3.1 seconds at start. At 3 seconds it fires the game-init
 * event, then fills the rest of the bar, fades out and asks the Android activity to hide its
 * splash.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;

public class FirstInGameUICtrl : MonoBehaviour
{
    private float time;
    private float allTime = 3.1f;
    private float initTime = 3f;

    public CanvasGroup canvasGroup;
    public Slider slider;

    void Awake()
    {
        show();
        StartCoroutine("updateProgress");
    }

    void Start()
    {
    }

    void Update()
    {
    }

    IEnumerator updateProgress()
    {
        time = 0;
        while (true)
        {
            yield return null;
            time += Time.deltaTime;
            if (time > initTime)
            {
                // Clamping to the exact value lets the equality test below end the loop; at this
                // point the bar shows 3/3.1, about 0.97.
                time = initTime;
            }
            slider.value = (time / allTime);
            if (time == initTime)
                break;
        }

        GameEvent.gameinitEvt.Invoke();
        while (true)
        {
            yield return null;
            time += Time.deltaTime;
            if (time > allTime)
            {
                time = allTime;
            }
            slider.value = (time / allTime);
            if (time == allTime)
                break;
        }
        yield return null;
        hide();
    }

    public void show()
    {
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }


    public void hide()
    {
        canvasGroup.DOFade(0, 0.5f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        // Uses Unity's Android bridge to call HideSplash on the current activity as the fade
        // begins.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("HideSplash");
    }
}
