/*
 * Shows a rating prompt when gotoScoreGuide arrives and sends every choice on to game over. The
 * close button and stars one to four only hide the prompt, send gotoGameOverUI and log a flow
 * event; star five also calls the ad manager's setLastShowAdTime and guideComment and saves a flag
 * in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGuideUICtrl: MonoBehaviour
{
    public Button closeBtn;
    public Button starBtn1;
    public Button starBtn2;
    public Button starBtn3;
    public Button starBtn4;
    public Button starBtn5;
    public CanvasGroup cg;


    void Start()
    {
        GameEvent.evtGameCtrl.AddListener(Init);

        // Hide runs before the event, so the prompt is already hidden when gotoGameOverUI
        // listeners run.
        closeBtn.onClick.AddListener(() =>{
            Hide();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bt");
        });
        starBtn1.onClick.AddListener(() =>{
            Hide();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bt");
        });
        starBtn2.onClick.AddListener(() =>{
            Hide();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bt");
        });
        starBtn3.onClick.AddListener(() =>{
            Hide();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bt");
        });
        starBtn4.onClick.AddListener(() =>{
            Hide();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bt");
        });
        starBtn5.onClick.AddListener(() =>{
            Hide();
            AdMgr.Instance.setLastShowAdTime();
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
            UpdateScoreStatu();
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bs");

            AdMgr.Instance.guideComment();
        });
    }

    private void Show()
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    private void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    /// <summary>
    /// Writes scorestatu as 1 to PlayerPrefs, which keeps it across sessions.
    /// </summary>
    private void UpdateScoreStatu()
    {
        PlayerPrefs.SetInt("scorestatu", 1);
    }

    /// <summary>
    /// Only gotoScoreGuide shows the prompt; every other state leaves it as is, since hiding
    /// happens in the button handlers.
    /// </summary>
    private void Init(GameStatusType gameType)
    {
        switch (gameType)
        {
            case GameStatusType.gotoScoreGuide:
                Show();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Removes the handler from the static event so it does not call into a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        GameEvent.evtGameCtrl.RemoveListener(Init);
    }
}
