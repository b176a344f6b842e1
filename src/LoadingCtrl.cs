/*
 * Shows a loading overlay on request and fires the requested game-status change. The overlay stays
 * until at least two seconds have passed and getPosition has accepted a position message. It then
 * fades out and sets the local player's Move component to true. The object persists across scene
 * loads and exposes itself through a static instance.
 */
using DG.Tweening;
using Entitas;
using System.Collections;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class LoadingCtrl : MonoBehaviour
{
    IGroup<GameEntity> player;
    public static LoadingCtrl instance;
    public Image loadingNow;
    public CanvasGroup canvasGroup;
    public Slider slider;

    bool videoStatus;
    float progress;
    float allTime = 6;
    float minTime = 2;
    float time;
    bool getPositionTrue;
    /// <summary>
    /// A single cached 0.1-second wait, reused for every pause in the coroutine.
    /// </summary>
    WaitForSeconds waitForSeconds = new WaitForSeconds(0.1f);
    /// <summary>
    /// Added to the loading image's rotation once per frame, so the spin speed depends on the frame
    /// rate.
    /// </summary>
    Quaternion spinStep = Quaternion.Euler(new Vector3(0, 0, 20));

    void Awake()
    {
        instance = this;
        GameEvent.evtShowLoading.AddListener(showLoadEvent);

        GameEvent.evtGetRandomPositionSuccess.AddListener(getPosition);

        DontDestroyOnLoad(this);

        player = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));
    }

    void Start()
    {
        IAP_Ad.IsVideoADPlayable.Subscribe(value =>
        {
            if (value)
            {
                videoStatus = true;
            }
            else
            {
                videoStatus = false;
            }
        });
    }
    void Update()
    {

    }
    void OnDestroy()
    {
        GameEvent.evtShowLoading.RemoveListener(showLoadEvent);
        GameEvent.evtGetRandomPositionSuccess.RemoveListener(getPosition);
        instance = null;

    }

    void showLoadEvent(GameStatusType gameType, bool type)
    {
        if (type)
        {
            // The coroutine is started by name, so this string must match the method name exactly.
            StartCoroutine("loadingNowRotine", gameType);
        }
    }

    IEnumerator loadingNowRotine(GameStatusType gameType)
    {
        getPositionTrue = false;
        time = 0;
        show();
        yield return waitForSeconds;
        GameEvent.evtGameCtrl.Invoke(gameType);//加载model
        // The loop ends only when time has passed minTime and getPosition has set the flag;
        // without an accepted message it never ends.
        while (time <= minTime || !getPositionTrue)
        {
            loadingNow.rectTransform.rotation *= spinStep;
            yield return null;
            time += Time.deltaTime;
        }
        yield return waitForSeconds;
        hide();
        yield return waitForSeconds;
        // Only the entity whose ID equals the local player's ID is released to move.
        foreach (GameEntity p in player.GetEntities())
        {
            if (p.iD.id == MyinfoData.ID)
            {
                p.ReplaceMove(true);
            }
        }
    }

    void show()
    {
        canvasGroup.DOFade(1, 0.1f);
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    void hide()
    {
        canvasGroup.DOFade(0, 0.1f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    void getPosition(string content, Map map)
    {
        if (content.Contains("_"))
        {
            int i;
            string[] s = content.Split('_');
            // The first part is parsed as an integer before the keyword checks, so every message
            // containing an underscore needs a numeric prefix, including "died" and "start"
            // messages.
            i = int.Parse(s[0]);
            // A "died" message is ignored, a "start" message sets the flag for any ID, and any
            // other message sets it only for the local ID.
            if (content.Contains("died")) 
            {
                return;
            }
            else if (content.Contains("start"))
            {
                getPositionTrue = true;
                return;
            }
            else if (i == MyinfoData.ID)
            {
                getPositionTrue = true;
            }
        }
    }
}
