/*
 * Shows the first-time player panel while the persisted firstPlayer flag is set and hides it
 * otherwise. Closing clears the flag, hides the panel, opens the VIP purchase prompt when
 * AdMgr.Subscribe_switch is 1, and sends an analytics flow event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Entitas;
using StatisticSystem;

public class NewNoviceUICtrl : MonoBehaviour
{
    public CanvasGroup canvas;
    public Button closeBtn;

    private void Awake()
    {
    }

    private void Start()
    {
        if (GlobalPersistanceData.Instance.firstPlayer.Value)
        {
            show();
        }
        else
        {
            hide();
        }

        closeBtn.onClick.AddListener(() =>
        {
            GlobalPersistanceData.setFirstPlayer(false);
            hide();
            // Any other switch value skips the VIP prompt.
            if (AdMgr.Subscribe_switch == 1)
            {
                UIEvent.evtVipBuyShow.Invoke();
            }
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ab");
        });
    }

    private void Update()
    {
        
    }

    private void show()
    {
        canvas.alpha = 1;
        canvas.blocksRaycasts = true;
        canvas.interactable = true;
    }

    private void hide()
    {
        canvas.alpha = 0;
        canvas.blocksRaycasts = false;
        canvas.interactable = false;
    }
}
