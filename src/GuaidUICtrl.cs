/*
 * Controls a two-page guide overlay built from two canvas groups. The persisted first-login flag
 * opens it at page one and logs an analytics event each time the flag reports true. NextBtn1 swaps
 * page one for page two, NextBtn2 and either close button hide the current page, and OpenBtn
 * reopens the guide from page one.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class GuaidUICtrl : MonoBehaviour
{
    public CanvasGroup cg1;
    public CanvasGroup cg2;
    public Button NextBtn1;
    public Button NextBtn2;
    public Button CloseBtn1;
    public Button CloseBtn2;
    public Button OpenBtn;

    // Start is called before the first frame update
    void Start()
    {
        GlobalPersistanceData.Instance.IsFirstLogin.Subscribe(value =>
        {
            if (value)
            {
                Init();
                GA_Ctrl.GA_EVENT("GamePlay", "Firsthomescreen", "FirsthomescreenTime");
            }
        });

        NextBtn1.onClick.AddListener(() =>
        {
            cg1.alpha = 0;
            cg1.interactable = false;
            cg1.blocksRaycasts = false;
            cg2.alpha = 1;
            cg2.interactable = true;
            cg2.blocksRaycasts = true;

        });
        NextBtn2.onClick.AddListener(() =>
        {
            cg2.alpha = 0;
            cg2.interactable = false;
            cg2.blocksRaycasts = false;
        });
        CloseBtn1.onClick.AddListener(() =>
        {
            cg1.alpha = 0;
            cg1.interactable = false;
            cg1.blocksRaycasts = false;
        });
        CloseBtn2.onClick.AddListener(() =>
        {
            cg2.alpha = 0;
            cg2.interactable = false;
            cg2.blocksRaycasts = false;
        });

        OpenBtn.onClick.AddListener(() =>
        {
            GA_Ctrl.GA_EVENT("HomeScreen", "Guide");
            Init();
        });
    }

    /// <summary>
    /// Always restarts at page one with page two hidden, so reopening after a close or from page
    /// two behaves the same.
    /// </summary>
    void Init()
    {
        cg1.alpha = 1;
        cg1.interactable = true;
        cg1.blocksRaycasts = true;
        cg2.alpha = 0;
        cg2.interactable = false;
        cg2.blocksRaycasts = false;
    }

}
