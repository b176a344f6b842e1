/*
 * Shows newly unlocked skins one at a time when the game event switches to gotoSkinUnlock.
 * ShowSkinInfo displays the first ID in GameCtrl's NewUnlockList, and the OK button removes that
 * ID and shows the next. When the list is empty, the panel hides and the main menu video skin
 * resumes its particles.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkinUnlockUICtrl : MonoBehaviour
{
    public CanvasGroup cg;
    public Button okBtn;
    public SkinItem skinItem;
    public RectTransform bgTf;
    public RectTransform startPos;
    public RectTransform endPos;

    /// <summary>
    /// ID currently on display; the OK button removes it from NewUnlockList.
    /// </summary>
    private int curTaskid;

    void Start()
    {
        GameEvent.evtGameCtrl.AddListener(Init);
        okBtn.onClick.AddListener(() => {
            GameCtrl.instance.NewUnlockList.Remove(curTaskid);
            ShowSkinInfo();
        });

    }

    void Show()
    {
        bgTf.position = startPos.position;
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
        bgTf.DOMove (endPos.position, 0.5f);
        // The first skin appears 0.1 seconds after the slide-in starts.
        Invoke("ShowSkinInfo",0.1f);
    }

    void ShowSkinInfo(){
        if (GameCtrl.instance.NewUnlockList.Count <= 0) {
            Hide ();
            MainMenuUICtrl.Instance.videoSkinItem.ResumePs ();
            return;
        }
        curTaskid = GameCtrl.instance.NewUnlockList [0];
        int count = MyinfoData.gameData._TaskSuitConfigure.Length;
        // IDs are 1-based across two tables: IDs 1 to count index the task suit table, and larger
        // IDs index the video suit table after it. Example with count 10: ID 3 reads task entry 2,
        // and ID 12 reads video entry 1.
        if (curTaskid <= count) {
            TaskSuitConfigure task = MyinfoData.gameData._TaskSuitConfigure [curTaskid - 1];
            //不是动态皮肤
            if (int.Parse (task.dynamicid) == 0) {
                int suitid = int.Parse ( task.suitid);
                skinItem.UpdateCommonSkinItemById (suitid);
            } else {
                int dynamicID = int.Parse (task.dynamicid);
                skinItem.UpdateVipSkinItemByid (dynamicID);
            }
        } else {
            VideoSuitConfigure videoSuit = MyinfoData.gameData._VideoSuitConfigure [curTaskid - count - 1];
            int suitid = int.Parse (videoSuit.suitid);
            Debug.LogError ("unlock suitid = " + suitid);
            skinItem.UpdateCommonSkinItemById (suitid);
        }
    }


    void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        skinItem.Hide();
    }

    /// <summary>
    /// Game start and restart hide the panel, gotoSkinUnlock shows it, and any other status leaves
    /// it as it is.
    /// </summary>
    void Init(GameStatusType gameType)
    {
        switch (gameType)
        {
            case GameStatusType.startGame:
                Hide();
                break;
            case GameStatusType.reStartGame:
                Hide();
                break;
            case GameStatusType.gotoSkinUnlock:
                Show();
                break;
            default:
                break;
        }        
    }
}
