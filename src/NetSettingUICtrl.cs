/*
 * Shows a no-network prompt when the device reports no internet reachability shortly after start.
 * While visible it cycles sprites on animImage; the later button hides it, and the settings button
 * opens the Android system settings and then hides it. Hide ends the animation both by clearing
 * isPlayAnim and by stopping every coroutine. Instance holds the object that started most
 * recently, for calls to Show from elsewhere.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NetSettingUICtrl : MonoBehaviour {

    public CanvasGroup cg;

    public Button settingBtn;

    public Button laterBtn;

    public Image animImage;

    public List<Sprite> animList;

    public static NetSettingUICtrl Instance;

	void Start () {
        StartCoroutine(CheckNetwork());
        Instance = this;
    }

    IEnumerator CheckNetwork()
    {
        // Checks once, two seconds plus three frames after start, and does not check again.
        yield return new WaitForSeconds(2);
        yield return null;
        yield return null;
        yield return null;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Show();
        }
        yield return null;
    }

    public void Show()
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
        if (animImage != null && animList.Count > 0)
        {
            isPlayAnim = true;
            StartCoroutine(AnimSpriteSwitch(animImage, animList));
        }
        laterBtn.onClick.AddListener(Hide);
        settingBtn.onClick.AddListener(() =>
        {
            ToSetting();
            Hide();
        });
    }

    private void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        isPlayAnim = false;
        StopAllCoroutines();
    }

    private bool isPlayAnim = false;
    void Update ()
    {

    }

    /// <summary>
    /// Each sprite is held for three frames. Starting from index 0, the first sprite set is element
    /// 1, so three sprites show 1, 2, 0, 1 and so on.
    /// </summary>
    IEnumerator AnimSpriteSwitch(Image image, List<Sprite> list)
    {
        int index = 0;
        while (true)
        {
            if (!isPlayAnim)
            {
                yield break;
            }
            if (index >= list.Count - 1)
            {
                index = 0;
            }
            else
            {
                index++;
            }
            image.sprite = list[index];
            yield return null;
            yield return null;
            yield return null;
        }
    }

    private void ToSetting()
    {
        // Android only: builds an Intent with the system settings action and starts it from
        // Unity's current activity through JNI.
        AndroidJavaClass intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", "android.settings.SETTINGS");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity",intentObject);
    }
}
