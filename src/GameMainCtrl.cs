/*
 * Shows or hides the in-game HUD on game status events and shows kill-streak popups. Each kill
 * reported within the configured time of the previous one raises the streak, which picks a pooled
 * popup text and a sound. The popup returns to the pool after one second. Listeners are added in
 * Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 主界面 控制
/// </summary>
public class GameMainCtrl : MonoBehaviour
{
    public CanvasGroup cg;

    public Transform IphoneXTrans;
    public Transform SetTrans;
    public Transform parentTrans;
    public RectTransform lianshaPos;
    public Transform lpIphoneTrans;
    public Transform lpNotIphoneTrans;
    private GameObject lianShaEffect;
    /// <summary>
    /// Seconds value of the last counted kill; zero means a false event reset the streak.
    /// </summary>
    public int lastKillTime;
    private int serialCount;
    private bool isNewSerial;

    /// <summary>
    /// Text IDs and sound names pair by index with streak counts 1 to 8; the streak is clamped to
    /// the length of the text array.
    /// </summary>
    public int[] serialTextId = new int[] { 50, 51, 52, 53, 54, 55, 56, 57 };
    public string[] serialAudioName = new string[] { "liansha1", "liansha2", "liansha3", "liansha4", "liansha5", "liansha6", "liansha7", "liansha8" };
    void Awake()
    {
        GameEvent.evtGameCtrl.AddListener(GameCtrlEventListener);
        OpeniPhoneX();
        lianShaEffect = Resources.Load<GameObject>("LianSha");
        GameEvent.evtLianSha.AddListener(KillCountChange);
    }

    private void KillCountChange(bool state)
    {
        if (!state)
        {
            lastKillTime = 0;
            return;
        }

        // A kill after a reset marks a new streak, so it shows a popup even when its count is 1.
        if (lastKillTime == 0)
        {
            isNewSerial = true;
        }

        // Example with a 5 s window: kills at 100 and 103 give a streak of 2 and the second popup,
        // while a kill at 110 comes 7 s late, so the streak restarts at 1.
        if (ToolsUtil.GetSecondsByCurrentTime() - lastKillTime <= int.Parse(MyinfoData.gameData._LianShaConfigure[0].time))
        {
            serialCount++;
        }
        else
        {
            serialCount = 1;
        }

        // A restart at 1 outside a new streak only records the time, and no popup or sound plays
        // for it.
        if (!isNewSerial && serialCount == 1)
        {
            lastKillTime = ToolsUtil.GetSecondsByCurrentTime();
            return;
        }
        else if (isNewSerial && serialCount == 1)
        {
            isNewSerial = false;
        }

        if (serialCount > serialTextId.Length)
        {
            serialCount = serialTextId.Length;
        }
        // Spawned from pool "p" and placed under parentTrans at the popup anchor's local position.
        GameObject go = PoolManager.Pools["p"].Spawn(lianShaEffect).gameObject;
        go.transform.SetParent(parentTrans, true);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = lianshaPos.localPosition;

        go.transform.Find("Text").GetComponent<TextViewCtrl>().SetID(serialTextId[serialCount - 1]);
        StartCoroutine(PlayLianShaAnim(go));

        lastKillTime = ToolsUtil.GetSecondsByCurrentTime();

        MasterAudio.PlaySound3DAtVector3AndForget(serialAudioName[serialCount - 1], Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);
    }

    IEnumerator PlayLianShaAnim(GameObject go)
    {
        yield return new WaitForSeconds(1f);
        PoolManager.Pools["p"].Despawn(go.transform);
    }

    void OnDestroy()
    {
        GameEvent.evtGameCtrl.RemoveListener(GameCtrlEventListener);
        GameEvent.evtLianSha.RemoveListener(KillCountChange);
    }
    void GameCtrlEventListener(GameStatusType type)
    {
        switch (type)
        {
            case GameStatusType.none:
                Hide();
                break;
            case GameStatusType.startGame:
                Show();
                break;
            case GameStatusType.inGaming:
                Show();
                break;
            case GameStatusType.gotoGameOverUI:
                break;
            case GameStatusType.gotoMainUI:
                Hide();
                break;
            case GameStatusType.firstGotoMainUI:
                Hide();
                break;
        }
    }

    void Show()
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }


    void OpeniPhoneX()
    {
    }
}
