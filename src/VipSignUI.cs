/*
 * Runs the panel for subscribers, which offers a daily 50-coin claim and a choice of one of four
 * suits, each with a preview video. Show returns early while IsSubscribeOpen is 0. Otherwise it
 * starts all videos and sets the claim button from the saved claim date. The suit choice is kept
 * in IsSubscribeSuit and SubscribeSuitIndex, and clicking the suit that is already chosen clears
 * it.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;


public class VipSignUI : MonoBehaviour
{
    public Button suit1;
    public Button suit2;
    public Button suit3;
    public Button suit4;

    public Button closeBtn;

    public CanvasGroup cg;
    public Button openBtn;
    public Button getBtn;

    /// <summary>
    /// Index 0 is the unchosen suit look and index 1 the chosen one; statusColor follows the same
    /// order.
    /// </summary>
    public Sprite[] statusSprites;
    /// <summary>
    /// Parallel to vipBtns by suit index; UpdateSubSelStatu loops over vipTexts.Length.
    /// </summary>
    public Text[] vipTexts;
    public Image[] vipBtns;
    public Color[] statusColor;
    
    public VideoPlayer video1;
    public VideoPlayer video2;
    public VideoPlayer video3;
    public VideoPlayer video4;
    System.IDisposable subscribeSubscription;

    void Start()
    {
        video1.Pause();
        video2.Pause();
        video3.Pause();
        video4.Pause();
        
        openBtn.onClick.AddListener(() =>
        {
            Debug.Log("Vipsign show");
            Show();
        });
        
        // The four suit buttons map to indices 0 to 3 in vipTexts and vipBtns.
        suit1.onClick.AddListener(() =>
        {
            UpdateSubSelStatu(0, true);
        });

        suit2.onClick.AddListener(() =>
        {
            UpdateSubSelStatu(1, true);
        });
        
        suit3.onClick.AddListener(() =>
        {
            UpdateSubSelStatu(2, true);
        });

        suit4.onClick.AddListener(() =>
        {
            UpdateSubSelStatu(3, true);
        });

        closeBtn.onClick.AddListener(() =>
        {
            Hide();
        });

        // Grants 50 coins, saves today's date and disables the button until Show sees a different
        // date string.
        getBtn.onClick.AddListener((() =>
        {
            GlobalPersistanceData.AddCoin(50);
            PlayerPrefs.SetString("lastvipsigntime", System.DateTime.Today.ToString());
            getBtn.interactable = false;
            getBtn.gameObject.transform.Find("Text").GetComponent<TextViewCtrl>().SetID(98);
        }));

        // The subscription is taken only while not yet subscribed, to pop the screen the moment a
        // purchase succeeds; it is disposed in OnDestroy.
        if (GlobalPersistanceData.Instance.IsSubscribeOpen.Value == 0)
        {
            subscribeSubscription = GlobalPersistanceData.Instance.IsSubscribeOpen.Subscribe(ret =>
            {
                if (ret >0 )
                {
                    Show();
                }
            });
        }
    }

    /// <summary>
    /// Pauses all four previews so they play only while the panel is shown.
    /// </summary>
    private void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        video1.Pause();
        video2.Pause();
        video3.Pause();
        video4.Pause();
    }

    private void Show()
    {
        if (GlobalPersistanceData.Instance.IsSubscribeOpen.Value == 0)
        {
            return;
        }
        video1.Play();
        video2.Play();
        video3.Play();
        video4.Play();
        
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
        // The reward is claimable when today's string differs from the saved one, including the
        // first time, when nothing has been saved yet.
        if (System.DateTime.Today.ToString() != PlayerPrefs.GetString("lastvipsigntime", string.Empty))
        {
            getBtn.interactable = true;
            getBtn.gameObject.transform.Find("Text").GetComponent<TextViewCtrl>().SetID(69);
        }
        else
        {
            getBtn.interactable = false;
            getBtn.gameObject.transform.Find("Text").GetComponent<TextViewCtrl>().SetID(98);
        }
        

        // -1 means no suit is stored; no loop index equals -1, so every suit is drawn unchosen.
        int index = -1;
        if (GlobalPersistanceData.Instance.IsSubscribeSuit.Value == true)
        {
            index = GlobalPersistanceData.Instance.SubscribeSuitIndex.Value;
        }

        UpdateSubSelStatu(index, false);
    }
    
    
    /// <summary>
    /// A click on the suit already stored as chosen clears it: that suit reverts to the unchosen
    /// look, and the stored flag and index reset to false and -1. Any other call stores index and
    /// redraws every suit so only that one looks chosen. Example: with suit 2 chosen, clicking suit
    /// 2 clears the choice, while clicking suit 1 stores 1.
    /// </summary>
    private void UpdateSubSelStatu(int index, bool isclick)
    {
        if (isclick && GlobalPersistanceData.Instance.IsSubscribeSuit.Value && GlobalPersistanceData.Instance.SubscribeSuitIndex.Value == index)
        {
            vipBtns[index].sprite = statusSprites[0];
            vipTexts[index].GetComponent<TextViewCtrl>().SetID(78);
            vipTexts[index].color = statusColor[0];
            
            GlobalPersistanceData.SetIsSubscribeSuit(false);
            GlobalPersistanceData.SetSubscribeSuitIndex(-1);
        }
        else
        {
            GlobalPersistanceData.SetIsSubscribeSuit(true);
            GlobalPersistanceData.SetSubscribeSuitIndex(index);
            for (int i = 0; i < vipTexts.Length; i++)
            {
                if (i == index)
                {
                    vipBtns[i].sprite = statusSprites[1];
                    vipTexts[i].GetComponent<TextViewCtrl>().SetID(79);
                    vipTexts[i].color = statusColor[1];
                }
                else
                {
                    vipBtns[i].sprite = statusSprites[0];
                    vipTexts[i].GetComponent<TextViewCtrl>().SetID(78);
                    vipTexts[i].color = statusColor[0];
                }
            }
        }
    }

    /// <summary>
    /// Null-conditional because the subscription exists only if Start took it.
    /// </summary>
    void OnDestroy()
    {
        subscribeSubscription?.Dispose();
    }
}
