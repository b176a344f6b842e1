/*
 * Runs a shop panel with three tabbed pages (head, area, path) shown through canvas groups, plus a
 * button that cycles the path color. Start wires the open and close buttons, the tab toggles and
 * the color button. It then subscribes to the stored selections on GlobalPersistanceData, so the
 * head, area and path-color images and the path particle effect update whenever a selection
 * changes. Sprite lookups compare an integer ID with sprite names, so those names must be the
 * decimal text of the IDs. init must run before SortToggle, because it records the tab positions
 * and RectTransforms that SortToggle moves.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UniRx;

public class ShopUICtrl : MonoBehaviour
{
    public Button OpenBtn;
    public Button CloseBtn;
    public Button PathClolorBtn;

    public Toggle HeadToggle;
    public Toggle AreaToggle;
    public Toggle PathToggle;
    public CanvasGroup HeadCG;
    public CanvasGroup AreaCG;
    public CanvasGroup PathCG;
    public CanvasGroup CG;
    /// <summary>
    /// Current order of the three tabs; indexes 0, 1 and 2 map to FirstPos, SecondPos and ThirdPos
    /// as captured in init.
    /// </summary>
    private ToggleEnum[] ToggleArray = new ToggleEnum[] { ToggleEnum.HeadToggle, ToggleEnum.AreaToggle, ToggleEnum.PathToggle };

    public List<Image> AreaImage;
    public Image HeadImage;
    public Image PathImage;
    public Image PathEffectImage;
    public ParticleSystem pathEffect;
    public Text coinText;
    public List<Sprite> SkinSprits;

    public List<Sprite> PathColorSprits;
    /// <summary>
    /// getPathColorSprite searches this list for the image of the current color, while
    /// PathColorSprits only sets the order and IDs that the color button cycles through.
    /// </summary>
    public List<Sprite> PathColorSpritsNow;
    /// <summary>
    /// Index into PathColorSprits of the current color; Start sets it from the stored color and the
    /// color button advances it.
    /// </summary>
    private int pathColorIndex=0;
    /// <summary>
    /// Shared fallback for both sprite lookups. When an ID has no match, the lookup returns
    /// whatever sprite was found last, or none before the first match.
    /// </summary>
    private Sprite sprite;

    private Vector3 FirstPos;
    private Vector3 SecondPos;
    private Vector3 ThirdPos;
    private RectTransform HeadToggleRect;
    private RectTransform AreaToggleRect;
    private RectTransform PathToggleRect;
    private PathSkinUICtrl pathSkinUICtrl;
    public Image MainMenuHeadImage;


    /// <summary>
    /// ScaleLarge and ScaleSmall form an endless pulse: each tween's completion starts the other,
    /// so the button swings between scale 0.8 and 1.0 every 0.6 seconds.
    /// </summary>
    void ScaleLarge()
    {
        PathClolorBtn.transform.DOScale(1.0f, 0.6f).OnComplete(ScaleSmall);
    }
    void ScaleSmall()
    {
        PathClolorBtn.transform.DOScale(0.8f, 0.6f).OnComplete(ScaleLarge);
    }
    // Use this for initialization
    void Start()
    {
        // Must be found before the CurrentPathID subscription below, which calls into it when it
        // receives a value.
        pathSkinUICtrl = GetComponentInChildren<PathSkinUICtrl>();
        // Runs before the toggle listeners are added, so the isOn assignments in init raise no tab
        // events or analytics.
        init();
        OpenBtn.onClick.AddListener(OnOpenBtnClick);
        CloseBtn.onClick.AddListener(OnCloseBtnClick);
        GlobalPersistanceData.Instance.CoinCount.SubscribeToText(coinText);
        // Starts the pulse loop once; it keeps itself going from then on.
        ScaleLarge();
        // Each tab toggle shows or hides its own canvas group and raises its UIEvent with the new
        // state; analytics are sent only when the tab is selected.
        HeadToggle.onValueChanged.AddListener(x =>
      {
          if (x)
          {
              HeadCG.alpha = 1;
              HeadCG.interactable = true;
              HeadCG.blocksRaycasts = true;
              UIEvent.evtShowHeadSkin.Invoke(true);
              GA_Ctrl.GA_EVENT("ShopScreen", "HeadTab");
          }
          else
          {
              HeadCG.alpha = 0;
              HeadCG.interactable = false;
              HeadCG.blocksRaycasts = false;
              UIEvent.evtShowHeadSkin.Invoke(false);
          }
      });
        AreaToggle.onValueChanged.AddListener(x =>
     {
       
         if (x)
         {
             AreaCG.alpha = 1;
             AreaCG.interactable = true;
             AreaCG.blocksRaycasts = true;
             UIEvent.evtShowAreaSkin.Invoke(true);
             GA_Ctrl.GA_EVENT("ShopScreen", "SkinTab");
         }
         else
         {
             AreaCG.alpha = 0;
             AreaCG.interactable = false;
             AreaCG.blocksRaycasts = false;
             UIEvent.evtShowAreaSkin.Invoke(false);
         }
     });
        PathToggle.onValueChanged.AddListener(x =>
    {
        if (x)
        {
            PathCG.alpha = 1;
            PathCG.interactable = true;
            PathCG.blocksRaycasts = true;
            UIEvent.evtShowPathSkin.Invoke(true);
            GA_Ctrl.GA_EVENT("ShopScreen", "TailTab");
        }
        else
        {
            PathCG.alpha = 0;
            PathCG.interactable = false;
            PathCG.blocksRaycasts = false;
            UIEvent.evtShowPathSkin.Invoke(false);
        }
    });
        //path color
        for (int i = 0; i < PathColorSprits.Count; i++)
        {
            // Matches the stored color ID, as text, against the sprite names; if no name matches,
            // pathColorIndex stays 0.
            if (PathColorSprits[i].name == GlobalPersistanceData.Instance.CurrentPathColor.Value.ToString())
            {
                pathColorIndex = i;
                break;
            }
        }
        // Advances to the next color and wraps from the last entry to 0, so with three sprites the
        // index goes 2, then 0. The sprite name is parsed as the new color ID, so a non-numeric
        // name throws FormatException. Storing it updates CurrentPathColor, whose subscription
        // below refreshes PathImage.
        PathClolorBtn.onClick.AddListener(() =>
        {
            pathColorIndex++;
            if (pathColorIndex >= PathColorSprits.Count)
            {
                pathColorIndex = 0;
            }
            GA_Ctrl.GA_EVENT(PathColorSprits[pathColorIndex].name, "1", true);
            GlobalPersistanceData.SetCurrentPathColor(int.Parse(PathColorSprits[pathColorIndex].name));

        });
        // Every change of the stored head ID updates both the shop's head image and the main
        // menu's head image.
        GlobalPersistanceData.Instance.CurrentHeadID.Subscribe(x => { HeadImage.sprite =GetSkinSprite(x); });
         GlobalPersistanceData.Instance.CurrentHeadID.Subscribe(x => { MainMenuHeadImage.sprite = GetSkinSprite(x); });
        // All area images receive the same sprite for the current area ID.
        GlobalPersistanceData.Instance.CurrentAreaID.Subscribe(x => { for (int i = 0; i < AreaImage.Count; i++) { AreaImage[i].sprite = GetSkinSprite(x); } });
        GlobalPersistanceData.Instance.CurrentPathColor.Subscribe(x => { PathImage.sprite = getPathColorSprite(x); });
        Debug.Log("当前脱位动画================" + GlobalPersistanceData.Instance.CurrentPathID.Value);
        // A path ID of -1 means no path effect, and the particle system stops; any other ID puts
        // that skin's sprite texture on the effect's material and plays it. The check reads the
        // property's Value rather than x.
        GlobalPersistanceData.Instance.CurrentPathID.Subscribe(x => { if(GlobalPersistanceData.Instance.CurrentPathID.Value == -1){pathEffect.Stop();}else{pathEffect.GetComponent<Renderer>().material.mainTexture =pathSkinUICtrl.GetpathEffectSprite(x).texture; pathEffect.Play();}  });
        // Keeps the effect off until the shop opens; OnOpenBtnClick starts it again when a path
        // skin is selected.
        pathEffect.Stop();
        Debug.Log("Subscribe------------------ -");
    }

    /// <summary>
    /// Swaps the chosen tab with whichever tab is at index 0, then moves each tab to the position
    /// of its slot. Example: with the order Head, Area, Path, choosing Path gives Path, Area, Head,
    /// so Path moves to FirstPos and Head to ThirdPos. A tab that is already first is swapped with
    /// itself and nothing moves.
    /// </summary>
    void SortToggle(ToggleEnum toggle)
    {
        ToggleEnum firstToggle = ToggleArray[0];
        for (int i = 0; i < ToggleArray.Length; i++)
        {
            if (ToggleArray[i] == toggle)
            {
                ToggleArray[0] = toggle;
                ToggleArray[i] = firstToggle;
                break;
            }
        }

        switch (ToggleArray[0])
        {
            case ToggleEnum.HeadToggle:
                {
                    HeadToggleRect.position = FirstPos;
                    break;
                }
            case ToggleEnum.AreaToggle:
                {
                    AreaToggleRect.position = FirstPos;
                    break;
                }
            case ToggleEnum.PathToggle:
                {
                    PathToggleRect.position = FirstPos;
                    break;
                }
            default:
                break;
        }

        switch (ToggleArray[1])
        {
            case ToggleEnum.HeadToggle:
                {
                    HeadToggleRect.position = SecondPos;
                    break;
                }
            case ToggleEnum.AreaToggle:
                {
                    AreaToggleRect.position = SecondPos;
                    break;
                }
            case ToggleEnum.PathToggle:
                {
                    PathToggleRect.position = SecondPos;
                    break;
                }
            default:
                break;
        }

        switch (ToggleArray[2])
        {
            case ToggleEnum.HeadToggle:
                {
                    HeadToggleRect.position = ThirdPos;
                    break;
                }
            case ToggleEnum.AreaToggle:
                {
                    AreaToggleRect.position = ThirdPos;
                    break;
                }
            case ToggleEnum.PathToggle:
                {
                    PathToggleRect.position = ThirdPos;
                    break;
                }
            default:
                break;
        }
    }


    void init()
    {
        HeadToggle.isOn = true;
        AreaToggle.isOn = false;
        PathToggle.isOn = false;
        // Positions are captured in world space from the scene layout, before any reordering.
        FirstPos = HeadToggle.GetComponent<RectTransform>().position;
        SecondPos = AreaToggle.GetComponent<RectTransform>().position;
        ThirdPos = PathToggle.GetComponent<RectTransform>().position;
        HeadToggleRect = HeadToggle.GetComponent<RectTransform>();
        AreaToggleRect = AreaToggle.GetComponent<RectTransform>();
        PathToggleRect = PathToggle.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Opens the shop on the head tab; the path effect plays only when a path skin is selected,
    /// meaning the ID is not -1.
    /// </summary>
    void OnOpenBtnClick()
    {
        GA_Ctrl.GA_EVENT("HomeScreen", "Shop");
        Show();
        if (GlobalPersistanceData.Instance.CurrentPathID.Value == -1) {
            pathEffect.Stop();
        } else {
            pathEffect.Play();
        }
    }

    void OnCloseBtnClick()
    {
        Hide();
        // Closing also stops the path skin previews and the shop's own effect, so no particles run
        // behind the hidden panel.
        pathSkinUICtrl.AllStop();
        pathEffect.Stop();
    }


    void Show()
    {
        HeadToggle.isOn = true;
        // Raised explicitly because the toggle listener does not fire when HeadToggle is already
        // on.
        UIEvent.evtShowHeadSkin.Invoke(true);
        CG.DOFade(1, 0.5f);
        CG.interactable = true;
        CG.blocksRaycasts = true;
    }

    void Hide()
    {
        // Kills a running fade-in so that it cannot raise the alpha again after the panel is
        // hidden.
        CG.DOKill();
        CG.alpha = 0;
        CG.interactable = false;
        CG.blocksRaycasts = false;
    }

    Sprite getPathColorSprite(int id)
    {
        
        for (int i = 0; i < PathColorSpritsNow.Count; i++)
        {
            if (PathColorSpritsNow[i].name == id.ToString())
            {
                sprite = PathColorSpritsNow[i];
                break;
            }
        }
        return sprite;
    }


    Sprite GetSkinSprite(int id)
    {
        // Matches names with id.ToString(), so ID 1001 matches a sprite named "1001".
        for (int i = 0; i < SkinSprits.Count; i++)
        {
            if (SkinSprits[i].name == id.ToString())
            {
                sprite = SkinSprits[i];
                break;
            }
        }
        return sprite;
    }
}
