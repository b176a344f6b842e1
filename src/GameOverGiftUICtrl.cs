/*
 * Runs the gift-box screen that appears after a round. It opens when the game-control event
 * reports gotoGiftBox and closes through getBtn. Pressing a box draws one of the categories still
 * unopened, removes it from unopenedCategories, disables every box, and gives the player a random
 * unowned skin from that category, showing its sprite on the pressed box. A successful rewarded
 * video re-enables only the boxes not yet opened, and the video button stays visible while any
 * category remains. Closing records the current UTC time as the last gift-box time and raises
 * gotoGameOverUI, which hands control to the result screen.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = System.Random;
using System;

public class GameOverGiftUICtrl : MonoBehaviour
{
    public Button[] giftBtns;
    /// <summary>
    /// Category codes that RandomSkinIndex may still draw: OpenGift sends 0 to the head lookup, 1
    /// to the area lookup and anything else to the path lookup. Show refills the list to all three
    /// codes.
    /// </summary>
    private List<int> unopenedCategories = new List<int> { 0, 1, 2 };
    /// <summary>
    /// Boxes opened this visit. Show clears it; OpenGift adds the box pressed.
    /// </summary>
    private List<Button> openedBtns = new List<Button>();
    public Button videoBtn;
    public Button getBtn;
    public CanvasGroup cg;
    public List<Sprite> headSkinSprits;
    public List<Sprite> areaSkinSprits;
    public List<Sprite> pathSkinSprits;

    void Start ()
    {
        GameEvent.evtGameCtrl.AddListener(Init);
        videoBtn.onClick.AddListener(() =>
        {
            // The boxes come back only when the video callback reports true, so a skipped or
            // failed video leaves them disabled.
            AdMgr.Instance.ShowReward((ret) =>
            {
                if (ret)
                {
                    ClickableBtn();
                }
            });
        });

        getBtn.onClick.AddListener(() =>
        {
            Hide();
        });

        for (int i = 0; i < giftBtns.Length; i++)
        {
            // Each handler gets its own button through this loop-local copy. If the lambda
            // captured i instead, every handler would read the value i has after the loop ends,
            // which is past the last index.
            Button giftBtn = giftBtns[i];
            giftBtns[i].onClick.AddListener(() =>
            {
                OpenGift(giftBtn);
            });
        }
    }

    void UnclickableBtn()
    {
        for (int a = 0; a < giftBtns.Length; a++)
        {
            giftBtns[a].interactable = false;
        }
    }
  
    void Init(GameStatusType gameType)
    {
        if (gameType == GameStatusType.gotoGiftBox)
        {
            Show();
        }
    }
    
    void ClickableBtn()
    {
        for (int a = 0; a < giftBtns.Length; a++)
        {
            // Only the boxes still closed come back; an opened box stays shut.
            giftBtns[a].interactable = !openedBtns.Contains(giftBtns[a]);
        }
    }

    int RandomSkinIndex()
    {
        // With no category left, -1 is returned, and OpenGift treats any value other than 0 or 1
        // as the path category.
        if (unopenedCategories.Count == 0)
        {
            return -1;
        }
        Random rd = new Random();
        // Next(n) returns a number from 0 to n-1, so it picks a position in the list rather than a
        // category code: with { 0, 2 } left, position 1 yields category 2.
        int index = rd.Next(unopenedCategories.Count);
        return unopenedCategories[index];
    }

    /// <summary>
    /// The category comes from RandomSkinIndex, not from which button was pressed, so any box can
    /// show any unopened category. Every box is then disabled until a video re-enables the closed
    /// ones, and the skin shown is unlocked.
    /// </summary>
    void OpenGift(Button btn)
    {
        //随机打开的类型
        int index = RandomSkinIndex();
        // The category is removed before the skin lookup, so it cannot be drawn again even when no
        // unowned skin is found for it.
        unopenedCategories.Remove(index);
        openedBtns.Add(btn);
        UnclickableBtn();

        //根据类型选择随机用于替换的spirit
        if (index == 0)
        {
            int headSkinId = GetHeadSkin();
            // 0 is what the lookup methods return when every skin of the category is owned; the
            // box then keeps its current sprite and nothing is unlocked.
            if(headSkinId != 0)
            {
                btn.GetComponent<Image>().sprite = GetHeadSkinSprite(headSkinId);
                GlobalPersistanceData.UnLockSkin(headSkinId);
            }
        }
        else if (index == 1)
        {
            int areaSkinId = GetAreaSkin();
            if(areaSkinId != 0)
            {
                btn.GetComponent<Image>().sprite = GetAreaSkinsprite(areaSkinId);
                GlobalPersistanceData.UnLockSkin(areaSkinId);
            }
        }
        else
        {
            int pathSkinId = GetPathSkin();
            if(pathSkinId != 0)
            {
                btn.GetComponent<Image>().sprite = GetPathEffectSprite(pathSkinId);
                GlobalPersistanceData.UnLockSkin(pathSkinId);
            }
        }

        // The video button is offered only while at least one category remains to be drawn.
        if (unopenedCategories.Count > 0)
        {
            videoBtn.gameObject.SetActive(true);
        }
        else
        {
            videoBtn.gameObject.SetActive(false);
        }
    }

    public Sprite GetHeadSkinSprite(int id) {
        // Sprites are matched by asset name equal to the skin id as a string, e.g. id 7 matches a
        // sprite named "7". With no match null is returned.
        Sprite cur = null;
        for (int a = 0; a < headSkinSprits.Count; a++) {
            if (headSkinSprits[a].name == id.ToString()) {
                cur = headSkinSprits[a];
                break;
            }
        }
        return cur;
    }
    Sprite GetAreaSkinsprite(int id) {
        Sprite cur = null;
        for (int a = 0; a < areaSkinSprits.Count; a++) {
            if (areaSkinSprits[a].name == id.ToString()) {
                cur = areaSkinSprits[a];
                break;
            }
        }
        return cur;
    }
    public Sprite GetPathEffectSprite(int id) {
        Sprite cur = null;
        for (int a = 0; a < pathSkinSprits.Count; a++) {
            if (pathSkinSprits[a].name == id.ToString()) {
                cur = pathSkinSprits[a];
                break;
            }
        }
        return cur;
    }
    int GetHeadSkin()
    {
        // Holds positions in AllHeadSkinList, not skin ids; the id is read from the chosen entry
        // at the end. For owned flags [true, false, false] the list holds [1, 2], and a draw of 1
        // returns the id of entry 2.
        List<int> notOwnedSkinHeads = new List<int>();

        //遍历所有的皮肤,把未拥有的皮肤加入到列表中
        for (int j = 0; j < GlobalPersistanceData.Instance.AllHeadSkinList.Count; j++)
        {
            if (!GlobalPersistanceData.Instance.AllHeadSkinList[j].owned)
            {
                notOwnedSkinHeads.Add(j);
            }
        }

        //从列表中随机取一个皮肤赠送
        if (notOwnedSkinHeads.Count > 0)
        {
            Random rd = new Random();
            int index = notOwnedSkinHeads[rd.Next(notOwnedSkinHeads.Count)];
            return GlobalPersistanceData.Instance.AllHeadSkinList[index].id;
        }

        return 0;
    }

    int GetAreaSkin()
    {
        // Same steps as GetHeadSkin, applied to AllAreaSkinList; returns 0 when every area skin is
        // owned.
        List<int> notOwnedSkinAreas = new List<int>();

        //遍历所有的皮肤,把未拥有的皮肤加入到列表中
        for (int j = 0; j < GlobalPersistanceData.Instance.AllAreaSkinList.Count; j++)
        {
            if (!GlobalPersistanceData.Instance.AllAreaSkinList[j].owned)
            {
                notOwnedSkinAreas.Add(j);
            }
        }

        //从列表中随机取一个皮肤赠送
        if (notOwnedSkinAreas.Count > 0)
        {
            Random rd = new Random();
            int index = notOwnedSkinAreas[rd.Next(notOwnedSkinAreas.Count)];
            return GlobalPersistanceData.Instance.AllAreaSkinList[index].id;
        }
        
        return 0;
    }

    int GetPathSkin()
    {
        // Same steps as GetHeadSkin, applied to AllPathSkinList; returns 0 when every path skin is
        // owned.
        List<int> notOwnedSkinPaths = new List<int>();

        //遍历所有的皮肤,把未拥有的皮肤加入到列表中
        for (int j = 0; j < GlobalPersistanceData.Instance.AllPathSkinList.Count; j++)
        {
            if (!GlobalPersistanceData.Instance.AllPathSkinList[j].owned)
            {
                notOwnedSkinPaths.Add(j);
            }
        }

        //从列表中随机取一个皮肤赠送
        if (notOwnedSkinPaths.Count > 0)
        {
            Random rd = new Random();
            int index = notOwnedSkinPaths[rd.Next(notOwnedSkinPaths.Count)];
            return GlobalPersistanceData.Instance.AllPathSkinList[index].id;
        }

        return 0;
    }

    void Show()
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;

        // Reset to all three categories and closed boxes each time the screen opens.
        unopenedCategories.Clear();
        unopenedCategories.Add(0);
        unopenedCategories.Add(1);
        unopenedCategories.Add(2);
        openedBtns.Clear();
        // With openedBtns just cleared, this re-enables every box.
        ClickableBtn();
    }

    void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;

        // The time is stored before gotoGameOverUI is raised, so it is already saved when control
        // passes to the result screen.
        GlobalPersistanceData.SetGiftBoxLastTime(DateTime.UtcNow);
        GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);

    }
}
