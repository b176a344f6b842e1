/*
 * Sets every CanvasScaler to match the screen's aspect ratio, then updates a saved
 * consecutive-login counter. A zero counter starts the count at 1. Otherwise the count grows by
 * one if 24 to 48 hours have passed since the stored date, and drops back to 1 after 48 hours or
 * more. The stored date is set to today whenever the counter changes. The component also listens
 * for game status events to show or hide `go`, and removes that listener in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class AccLoginCtrl : MonoBehaviour
{
    public GameObject go;
    public Transform parentTrans;
    void Start()
    {
        FitScreen();

        OpeniPhoneX();

        if (GlobalPersistanceData.Instance.AccLogin_mission.Value == 0)
        {
            GlobalPersistanceData.AddaccLogin_mission(1);
            GlobalPersistanceData.SetMyLoginTime(System.DateTime.Today);
        }

        else
        {
            // The stored time is always midnight, from DateTime.Today. A login at 10:00 the next
            // day gives 34 hours and counts, a login later the same day gives under 24 hours and
            // changes nothing, and a login two days later gives at least 48 hours and starts again
            // at 1.
            TimeSpan ts = System.DateTime.Now - GlobalPersistanceData.Instance.MyLoginTime.Value;

            if ((float)ts.TotalHours >= 24 && (float)ts.TotalHours < 48)
            {
                GlobalPersistanceData.AddaccLogin_mission(1);
                GlobalPersistanceData.SetMyLoginTime(System.DateTime.Today);
            }

            else if ((float)ts.TotalHours >= 48)
            {
                GlobalPersistanceData.SetaccLogin_mission(1);
                GlobalPersistanceData.SetMyLoginTime(System.DateTime.Today);
            }
        }
            GameEvent.evtGameCtrl.AddListener(GameType);
        }

    IEnumerator GetCoinAnim(GameObject go)
    {
        yield return new WaitForSeconds(0.4f);
    }

    void OnDestroy()
    {
        GameEvent.evtGameCtrl.RemoveListener(GameType);
    }

    /// <summary>
    /// Hides `go` once a game starts and shows it on the main UI. Revive, restart and any other
    /// status leave it as it is.
    /// </summary>
    void GameType(GameStatusType type)
    {
        switch (type)
        {
        case GameStatusType.startGame:
                go.SetActive(false);
                break;
            case GameStatusType.gotoMainUI:
                go.SetActive(true);
                break;
            case GameStatusType.firstGotoMainUI:
                go.SetActive(true);
                break;
            case GameStatusType.reviveToGame:
                break;
            case GameStatusType.reStartGame:
                break;
            default:
                break;
        }
    }

    private void FitScreen()
    {
        // A portrait 1080x1920 screen gives about 0.56, which is within 16:9, so scalers match
        // width. A 2340x1080 screen gives about 2.17, so scalers match height.
        var whRatio = Screen.width * 1.0f / Screen.height;
        var scalers = FindObjectsOfType<UnityEngine.UI.CanvasScaler>();
        if (whRatio <= (16.0 / 9.0))
        {
            foreach (var scaler in scalers)
            {
                scaler.matchWidthOrHeight = 0; //matchWidth
            }
        }
        else
        {
            foreach (var scaler in scalers)
            {
                scaler.matchWidthOrHeight = 1; //matchHeight
            }
        }
    }

    void SetCg(CanvasGroup cg,bool isshow)
    {
        if (isshow)
        {
            cg.alpha = 1;
            cg.blocksRaycasts = true;
            cg.blocksRaycasts = true;
        }
        else
        {
            cg.alpha = 0;
            cg.blocksRaycasts = false;
            cg.blocksRaycasts = false;
        }
    }

    void OpeniPhoneX()
    {
    }
}
