/*
 * Drives one skin cell in a scroll list: it fills a head image, a set of land images and a
 * path-colour image with sprites looked up through MainMenuUICtrl from suit configuration tables,
 * and toggles particle objects for path effects. Dynamic heads are animated by a coroutine that
 * cycles a sprite list while isvip stays true. Each update method first stops running coroutines
 * if isvip was set, so one animation at most writes to the head. Lock state tints the images dark
 * grey and is reported back through IsUnlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{
    public Image head;
    public Image pathColorImage;
    public List<Image> land;
    /// <summary>
    /// Serves both as the loop condition of AnimSpriteSwitch and as the marker telling the next
    /// update method to stop coroutines first.
    /// </summary>
    private bool isvip = false;
    public ParticleSystem ps;
    public Renderer parRenderer;
    public List<GameObject> ps_transform;
    public Sprite vipcolor;
    public Image selImage;
    private bool isUnlocked;
    /// <summary>
    /// Checked on every animation step; when false the running coroutine ends.
    /// </summary>
    private bool isPlayAnim=true;

    void Start()
    {
    
    }


	void Update () {
		
	}

    /// <summary>
    /// Sets only the head, from suit entry suitid-1 (suit ids are 1-based). Static heads get one
    /// sprite by id. Dynamic heads with id 1 to 5 animate vipHead5 to vipHead9. Any other dynamic
    /// id leaves the head as it was, with isvip still true.
    /// </summary>
    public void UpdateCommonHeadItemById(int suitid)
    {
        if (isvip)
        {
            // Needed because isvip may be set true again below before the old coroutine resumes,
            // which would leave two animations writing the same image.
            StopAllCoroutines();
        }
        isvip = false;
        SkinSuitConfigure suit = MyinfoData.gameData._SkinSuitConfigure[suitid - 1];
        // isdynamic is compared as a string: "0" picks a static sprite, any other value an
        // animated head.
        if (suit.isdynamic == "0")
        {
            int headid = int.Parse(suit.head);
            head.sprite = MainMenuUICtrl.Instance.GetHeadSkinSprite(headid);
        }
        else
        {
            int vipid = int.Parse(suit.head);
            isvip = true;
            switch (vipid)
            {
                case 1:
                    StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead5));
                    break;
                case 2:
                    StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead6));
                    break;
                case 3:
                    StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead7));
                    break;
                case 4:
                    StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead8));
                    break;
                case 5:
                    StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead9));
                    break;
            }
        }
    }

    //更新普通皮肤
    public void UpdateCommonSkinItemById(int suitid)
    {
        if (isvip)
        {
            StopAllCoroutines();
        }
        isvip = false;
        // Fills head, every land image, path colour and the path-effect texture from the same
        // 1-based suit entry.
        SkinSuitConfigure suit = MyinfoData.gameData._SkinSuitConfigure[suitid - 1];
        //head
        int headid = int.Parse(suit.head);
        if (suit.isdynamic == "0")
        {
            head.sprite = MainMenuUICtrl.Instance.GetHeadSkinSprite(headid);
        }
        else
        {
            isvip = true;
            switch (headid)
            {
                case 1: StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead5)); break;
                case 2: StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead6)); break;
                case 3: StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead7)); break;
                case 4: StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead8)); break;
                case 5: StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead9)); break;

            }
        }
        //land
        int landid = int.Parse(suit.land);
        for (int i = 0; i < land.Count; i++)
        {
            land[i].sprite = MainMenuUICtrl.Instance.GetAreaSkinsprite(landid);
        }
        //path color
        int pathcolorId = int.Parse(suit.pathcolor);
        pathColorImage.sprite = MainMenuUICtrl.Instance.GetPathColorsprite(pathcolorId);
        // Turns on the shared particle system; -1 matches no index, so every VIP particle object
        // is switched off.
        ps.gameObject.SetActive(true);
        SetVipPs(-1);
        // Reading Renderer.material gives this renderer its own material instance, so other
        // renderers sharing the material are not changed.
        parRenderer.material.mainTexture = MainMenuUICtrl.Instance.GetPathEffectSprite(int.Parse(suit.effectid)).texture;
    }

    //更新vip头像皮肤
    public void UpdateVipHeadItemByid(int vipid)
    {
        if (isvip)
        {
            StopAllCoroutines();
        }
        // Unlike the suit-based methods, VIP ids 1 to 4 map to vipHead1 to vipHead4; other ids set
        // isvip but start no animation.
        isvip = true;
        switch (vipid)
        {
            case 1:
                StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead1));
                break;
            case 2:
                StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead2));
                break;
            case 3:
                StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead3));
                break;
            case 4:
                StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead4));
                break;

        }

    }
    //更新VIP皮肤
    public void UpdateVipSkinItemByid(int vipid)
    {
        if (isvip)
        {
            StopAllCoroutines();
        }
        isvip = true;
        // Land sprites come from the VIP land lookup by vipid, not from a suit entry.
        for (int i = 0; i < land.Count; i++)
        {
            land[i].sprite = MainMenuUICtrl.Instance.GetVipLandSprite(vipid);
        }
        switch (vipid)
        {
            case 1:
                StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead1));
                break;
            case 2:
                StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead2));
                break;
            case 3:
                StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead3));
                break;
            case 4:
                StartCoroutine(AnimSpriteSwitch(head, MainMenuUICtrl.Instance.vipHead4));
                break;

        }
        // Turns the shared particle system off and shows only the VIP particle object at index
        // vipid-1; for example vipid 2 activates ps_transform[1].
        ps.gameObject.SetActive(false);
        SetVipPs(vipid - 1);
        // Every VIP id uses the one vipcolor sprite for the path colour.
        pathColorImage.sprite = vipcolor;
    }
    //更新默认皮肤
    public void UpdateDefaultSkinItemByid(int defaultid)
    {
        if (isvip)
        { 
            StopAllCoroutines(); 
        }
        SetVipPs(-1);
        ps.gameObject.SetActive(false);
        isvip = false;
        // Unlike the suit tables, the default table is indexed by defaultid itself, not
        // defaultid-1. No path-effect texture is set here.
        DefaultSuitConfigure defaultSuit = MyinfoData.gameData._DefaultSuitConfigure[defaultid];
        UnityEngine.Debug.LogError("item defaultSuitConfigure.head = " + defaultSuit.head); 
        //head
        int headid = int.Parse(defaultSuit.head);
        head.sprite = MainMenuUICtrl.Instance.GetHeadSkinSprite(headid);
        //land
        int landid = int.Parse(defaultSuit.land);
        for(int i = 0; i < land.Count; i++)
        {
            land[i].sprite = MainMenuUICtrl.Instance.GetAreaSkinsprite(landid);
        }
        //path color
        int pathcolorId = int.Parse(defaultSuit.pathcolor);
        pathColorImage.sprite = MainMenuUICtrl.Instance.GetPathColorsprite(pathcolorId);
        
    }
    /// <summary>
    /// 选择框的显示状态
    /// </summary>
    public void SetSelStatus(bool isSel)
    {
        if (isSel)
        {
            selImage.gameObject.SetActive(true);
        }
        else
        {
            selImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates at most one object, the one whose index equals vipid; an out-of-range value such
    /// as -1 deactivates all.
    /// </summary>
    private void SetVipPs(int vipid)
    {
        for (int i = 0; i < ps_transform.Count; i++)
        {
            if (vipid == i)
            {
                ps_transform[i].gameObject.SetActive(true);
            }
            else
            {
                ps_transform[i].gameObject.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Advances one index every three frames and wraps from the last sprite to index 0, so the
    /// first sprite shown is index 1 (index 0 for a one-item list). An empty list throws on its
    /// first access.
    /// </summary>
    IEnumerator AnimSpriteSwitch(Image image,List<Sprite> list)
    {
        int i = 0;
        while (isvip)
        {
            if (!isPlayAnim)
                yield break;
            
            if (i >= list.Count - 1)
            {
                i = 0;
            }
            else
            {
                i++;
            }
            image.sprite = list[i];
            yield return null;
            yield return null;
            yield return null;
        }
    }
    /// <summary>
    /// hide particle effect
    /// </summary>
    public void HidePs()
    {
        SetVipPs(-1);
        ps.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reactivates only the shared particle system; VIP particle objects stay as they were.
    /// </summary>
    public void ResumePs()
    {
        ps.gameObject.SetActive(true);
      
    }

    public void Hide()
    {
        SetVipPs(-1);
        ps.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the state for IsUnlocked and tints head, every land image and the path colour: white
    /// when unlocked, grey of 0x50/255 (about 0.31 per channel) when locked.
    /// </summary>
    public void SetLockStatus(bool isunlock)
    {
        isUnlocked = isunlock;
        if (isunlock)
        {
            head.color = new Color(1, 1, 1, 1);
            for (int i = 0; i < land.Count; i++)
            {
                land[i].color = new Color(1, 1, 1, 1);
            }
            pathColorImage.color = new Color(1, 1,1,1);
        }
        else
        {
            head.color = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1);
            for (int i = 0; i < land.Count; i++)
            {
                land[i].color = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1);
            }
            pathColorImage.color = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1);
        }
    }

    public bool IsUnlocked()
    {
        return isUnlocked;
    }
}
