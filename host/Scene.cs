// The game's one scene, built as the engine builds it when it loads the scene: one GameObject for
// each script the scene holds, the references the scene wires filled in, then the objects made
// active in order (Awake and OnEnable). Art is a blank placeholder. See README, "The start".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    // The objects of the scene, made active in this order: "path: Component, Component".
    // A panel carries its own CanvasGroup when its code shows it by that group; such a group
    // starts hidden, as the scene has it (the code only shows them). The menu's missions have no
    // such code: they are part of the menu.
    // Start-up scripts come first (ES2Init registers the save types that every other Awake reads
    // through GlobalPersistanceData; the ad objects are found by HwAdsCtrl with FindObjectOfType).
    // Panels sit under the Canvas; the two skin lists under the shop (ShopUICtrl finds
    // PathSkinUICtrl with GetComponentInChildren). The joystick is made by ETCInput when
    // JoystickMoveCtrl asks for it.
    static readonly string[] Objects =
    {
        "ES2Init: ES2Init",
        "HwInterstitialAd: HwInterstitialAd",
        "HwRewardedVideoAd: HwRewardedVideoAd",
        "AdMgr: AdMgr",
        "IAPCtrl: ZALNERIO.IAPCtrl",
        "MusicCtrl: MusicCtrl",
        "buglysdk: buglysdk",
        "UserAttribute: UserAttribute",
        "FlowAnalytics: FlowAnalytics",
        "FPSCtrl: FPSCtrl",
        "LayerCtrl: LayerCtrl",
        "LoadingCtrl: LoadingCtrl, CanvasGroup",
        "FontMgr: FontMgr",
        "MainCamera: Camera, CameraCtrl",
        "GameCtrl: GameCtrl",
        "GamePlayTimeCtrl: GamePlayTimeCtrl",
        "NextDirctCtrl: NextDirctCtrl",
        "Canvas: CanvasScaler",
        "Canvas/NameUICtrl: NameUICtrl",
        "Canvas/DirctUICtrl: DirctUICtrl, CanvasGroup",
        "Canvas/JoystickMoveCtrl: JoystickMoveCtrl, CanvasGroup",
        "Canvas/MainUICtrl: MainUICtrl",
        "Canvas/GameMainCtrl: GameMainCtrl, CanvasGroup",
        "Canvas/ChartCtrl: ChartCtrl, CanvasGroup",
        "Canvas/MyinfoUICtrl: MyinfoUICtrl, CanvasGroup",
        "Canvas/NameCtrl: NameCtrl, CanvasGroup",
        "Canvas/SmallMapUI: SmallMapUI, CanvasGroup",
        "Canvas/MissionUICtrl_Game: MissionUICtrl_Game, CanvasGroup",
        "Canvas/MainMenuUICtrl: MainMenuUICtrl, CanvasGroup",
        "Canvas/MainMenuUICtrl/MissionUICtrl_Menu: MissionUICtrl_Menu",
        "Canvas/AccLoginCtrl: AccLoginCtrl",
        "Canvas/SnapCharMgr: SnapCharMgr, CanvasGroup",
        "Canvas/ShopUICtrl: ShopUICtrl, CanvasGroup",
        "Canvas/ShopUICtrl/AreaSkinUICtrl: AreaSkinUICtrl",
        "Canvas/ShopUICtrl/PathSkinUICtrl: PathSkinUICtrl",
        "Canvas/CoinShopUICtrl: CoinShopUICtrl, CanvasGroup",
        "Canvas/CoinShopUICtrl/video: CoinItemUICtrl",
        "Canvas/CoinShopUICtrl/coin0: CoinItemUICtrl",
        "Canvas/CoinShopUICtrl/coin1: CoinItemUICtrl",
        "Canvas/CoinShopUICtrl/coin2: CoinItemUICtrl",
        "Canvas/CoinShopUICtrl/coin3: CoinItemUICtrl",
        "Canvas/CoinShopUICtrl/coin4: CoinItemUICtrl",
        "Canvas/CoinShopUICtrl/gift1: CoinItemUICtrl",
        "Canvas/CoinShopUICtrl/gift2: CoinItemUICtrl",
        "Canvas/CoinShopUICtrl/gift3: CoinItemUICtrl",
        "Canvas/GiftUICtrl: GiftUICtrl, CanvasGroup",
        "Canvas/GiftPackageUICtrl: GiftPackageUICtrl, CanvasGroup",
        "Canvas/EggAwardCtrl: EggAwardCtrl, CanvasGroup",
        "Canvas/SignAwardCtrl: SignAwardCtrl, CanvasGroup",
        "Canvas/VipBuyUICtrl: VipBuyUICtrl, CanvasGroup",
        "Canvas/VipSignUI: VipSignUI, CanvasGroup",
        "Canvas/SettingUICtrl: SettingUICtrl, CanvasGroup",
        "Canvas/NoviceUICtrl: NoviceUICtrl, CanvasGroup",
        "Canvas/NewNoviceUICtrl: NewNoviceUICtrl, CanvasGroup",
        "Canvas/GuaidUICtrl: GuaidUICtrl",
        "Canvas/ReviveUICtrl: ReviveUICtrl, CanvasGroup",
        "Canvas/ScoreGuideUICtrl: ScoreGuideUICtrl, CanvasGroup",
        "Canvas/GameOverUICtrl: GameOverUICtrl, CanvasGroup",
        "Canvas/GameOverGiftUICtrl: GameOverGiftUICtrl, CanvasGroup",
        "Canvas/RemoveInterUICtrl: RemoveInterUICtrl, CanvasGroup",
        "Canvas/SkinUnlockUICtrl: SkinUnlockUICtrl, CanvasGroup",
        "Canvas/AdsLoadingUICtrl: AdsLoadingUICtrl, CanvasGroup",
        "Canvas/NetSettingUICtrl: NetSettingUICtrl, CanvasGroup",
        "Canvas/FirstInGameUICtrl: FirstInGameUICtrl, CanvasGroup",
    };

    // References that need something particular ("Class.field"): the prefab the code needs.
    static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string>
    {
        { "GameCtrl.playerCollider", "PlayerHead" },
        { "MusicCtrl.masterAudio", "MasterAudio" },
        { "MusicCtrl.playListCtrl", "PlaylistController" },
        { "NameUICtrl.NameText", "NameText" },
    };

    // Parts a placeholder object needs beyond its declared type ("Class.field" -> "path: types";
    // an empty path is the placeholder itself): what the code fetches with GetComponent or
    // transform.Find on it.
    static readonly Dictionary<string, string> Parts = new Dictionary<string, string>
    {
        { "GameCtrl.drawMeshGO", ": MeshFilter" },
        { "GameCtrl.backGroundGo", ": SpriteRenderer" },
        { "MainMenuUICtrl.succObj", "Text: Text" },
        { "VipSignUI.getBtn", "Text: Text" },
        { "GameOverUICtrl.callToActionButton", "Text: Text" },
        { "SettingUICtrl.restore_store", ": Button" },
        { "ShopUICtrl.pathEffect", ": MeshRenderer" },
    };

    // Numbers the scene sets on a script ("path.field"): the coin shop's items, one per
    // ShopConfigure "shopN" row (-1 the rewarded video, 0-4 coin packs, 5-7 gift bundles).
    static readonly Dictionary<string, int> Numbers = new Dictionary<string, int>
    {
        { "Canvas/CoinShopUICtrl/video.awardNum", -1 },
        { "Canvas/CoinShopUICtrl/coin0.awardNum", 0 },
        { "Canvas/CoinShopUICtrl/coin1.awardNum", 1 },
        { "Canvas/CoinShopUICtrl/coin2.awardNum", 2 },
        { "Canvas/CoinShopUICtrl/coin3.awardNum", 3 },
        { "Canvas/CoinShopUICtrl/coin4.awardNum", 4 },
        { "Canvas/CoinShopUICtrl/gift1.awardNum", 5 },
        { "Canvas/CoinShopUICtrl/gift2.awardNum", 6 },
        { "Canvas/CoinShopUICtrl/gift3.awardNum", 7 },
    };

    // Parts that sit on a page of their panel ("Class.field" -> the page's CanvasGroup field), shown
    // and hidden with it; such a page starts hidden, as the scene has it (the code only shows it).
    static readonly Dictionary<string, string> Pages = new Dictionary<string, string>
    {
        { "GuaidUICtrl.NextBtn1", "cg1" },
        { "GuaidUICtrl.CloseBtn1", "cg1" },
        { "GuaidUICtrl.NextBtn2", "cg2" },
        { "GuaidUICtrl.CloseBtn2", "cg2" },
        { "MainMenuUICtrl.offlineVideo", "offlineCg" },
        { "MainMenuUICtrl.offlineClose", "offlineCg" },
        { "MainMenuUICtrl.offlineSkin", "offlineCg" },
        { "MissionUICtrl_Menu.skipBtn", "skipCg" },
    };

    // Parts inside another object that shows or hides them ("path" -> "holder path"): the VIP
    // offer's button inside the menu's subscribe object, which the config's switch shows.
    static readonly Dictionary<string, string> Holders = new Dictionary<string, string>
    {
        { "Canvas/MainMenuUICtrl/VipBuyUICtrl.openBtn", "Canvas/MainMenuUICtrl/subscribeGo" },
    };

    // Labels whose first text the code reads back (MyinfoUICtrl parses the number before "%").
    static readonly Dictionary<string, string> Labels = new Dictionary<string, string>
    {
        { "MyinfoUICtrl.mySizePerText", "0%" },
    };

    // Sprite lists the code searches by name or parses the name of: one sprite per row of a
    // config table, named by the row's id, in table order (ChartCtrl and GameCtrl.pathIDSprits
    // also index them by id).
    static readonly Dictionary<string, string> SpriteNames = new Dictionary<string, string>
    {
        { "GameCtrl.TBSprits", "head" },
        { "MainMenuUICtrl.headSkinSprits", "head" },
        { "GameOverGiftUICtrl.headSkinSprits", "head" },
        { "ShopUICtrl.SkinSprits", "head" },
        { "ChartCtrl.HeadSprits", "head" },
        { "GameCtrl.captureSprite", "area" },
        { "MainMenuUICtrl.areaSkinSprits", "area" },
        { "AreaSkinUICtrl.areaSkinSprits", "area" },
        { "GameOverGiftUICtrl.areaSkinSprits", "area" },
        { "ChartCtrl.BodySprits", "area" },
        { "GameCtrl.PathColorSprits", "pathColor" },
        { "MainMenuUICtrl.pathColorSprites", "pathColor" },
        { "ShopUICtrl.PathColorSprits", "pathColor" },
        { "ShopUICtrl.PathColorSpritsNow", "pathColor" },
        { "GameCtrl.pathIDSprits", "path" },
        { "MainMenuUICtrl.pathEffectSprits", "path" },
        { "PathSkinUICtrl.pathSkinSprits", "path" },
        { "PathSkinUICtrl.pathEffectSprits", "path" },
        { "GameOverGiftUICtrl.pathSkinSprits", "path" },
        { "SignAwardCtrl.skinSpritList", "skin" },
        { "EggAwardCtrl.SkinList", "skin" },
        { "GiftUICtrl.SkinList", "skin" },
        { "NameCtrl.RankUIList", "rank" },
    };

    // Lengths of the other lists the code walks in step with a config table.
    static readonly Dictionary<string, string> ListSizes = new Dictionary<string, string>
    {
        { "SignAwardCtrl.signList", "sign" },
        { "AreaSkinUICtrl.areaSkins", "area" },
        { "PathSkinUICtrl.pathSkins", "path" },
    };

    // Any other list or array of objects or colours: the longest that the code indexes with a
    // constant (SmallMapUI.gaslist needs six).
    const int DefaultListLength = 7;

    // CanvasGroup fields with these names are the panel's own group (the one it is shown and
    // hidden by), or a part's own (a chart row's); other CanvasGroup fields are parts of the panel.
    static readonly string[] OwnGroupNames = { "cg", "canvasGroup", "CG", "canvas" };

    const int MaxDepth = 4;

    static readonly Assembly Game = typeof(GameObject).Assembly;

    public readonly List<GameObject> Roots = new List<GameObject>();
    readonly List<Component> sceneComponents = new List<Component>();
    GameObject menu;

    // Builds the scene; Awake and OnEnable run when it is complete, in creation order, and Start
    // on the first frame.
    public static Scene Load()
    {
        Scene scene = new Scene();
        Engine.BuildScene(scene.Build);
        return scene;
    }

    void Build()
    {
        List<KeyValuePair<GameObject, Type[]>> made = new List<KeyValuePair<GameObject, Type[]>>();
        foreach (string line in Objects)
        {
            string[] parts = line.Split(':');
            GameObject go = MakePath(parts[0].Trim());
            made.Add(new KeyValuePair<GameObject, Type[]>(go, ResolveTypes(parts[1])));
        }
        // Every script is on its object before any reference is filled.
        foreach (KeyValuePair<GameObject, Type[]> m in made)
            foreach (Type t in m.Value)
                sceneComponents.Add(m.Key.AddComponent(t));
        GameObject camera = Find("MainCamera");
        camera.tag = "MainCamera";
        Find("Canvas").GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080f, 1920f);
        foreach (Component c in sceneComponents.OfType<CanvasGroup>())
        {
            CanvasGroup group = (CanvasGroup)c;
            group.alpha = 0f;
            group.interactable = false;
            group.blocksRaycasts = false;
        }
        menu = Find("Canvas/MainMenuUICtrl");
        foreach (KeyValuePair<string, int> n in Numbers)
        {
            int dot = n.Key.LastIndexOf('.');
            foreach (Component c in Find(n.Key.Substring(0, dot)).GetComponents<Component>())
                c.GetType().GetField(n.Key.Substring(dot + 1))?.SetValue(c, n.Value);
        }
        foreach (Component c in sceneComponents.ToArray())
            Fill(c, c.gameObject, c.GetType().Name, 0);
        foreach (KeyValuePair<string, string> p in Pages)
        {
            string[] key = p.Key.Split('.');
            Component owner = sceneComponents.Find(c => c.GetType().Name == key[0]);
            CanvasGroup page = (CanvasGroup)owner.GetType().GetField(p.Value).GetValue(owner);
            page.alpha = 0f;
            page.interactable = false;
            page.blocksRaycasts = false;
            ((Component)owner.GetType().GetField(key[1]).GetValue(owner)).transform.SetParent(page.transform, false);
        }
        // The suit carousel: its scroll view moves the cells (choosePanel), its EventTrigger hands the
        // drag's begin and end to SnapCharMgr, and the progress label sits on the progress panel.
        SnapCharMgr snap = Find("Canvas/SnapCharMgr").GetComponent<SnapCharMgr>();
        snap.scrollRect.content = snap.choosePanel;
        UnityEngine.EventSystems.EventTrigger drag = snap.scrollRect.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        drag.triggers.Add(new UnityEngine.EventSystems.EventTrigger.Entry { eventID = UnityEngine.EventSystems.EventTriggerType.BeginDrag });
        drag.triggers[0].callback.AddListener(e => snap.StartDrag());
        drag.triggers.Add(new UnityEngine.EventSystems.EventTrigger.Entry { eventID = UnityEngine.EventSystems.EventTriggerType.EndDrag });
        drag.triggers[1].callback.AddListener(e => snap.EndDrap());
        snap.progressText.transform.SetParent(snap.progressPanel.transform, false);
        // The shop's skin lists sit on their tabs' pages, which start hidden (the toggles show them).
        ShopUICtrl shop = Find("Canvas/ShopUICtrl").GetComponent<ShopUICtrl>();
        foreach (CanvasGroup page in new[] { shop.AreaCG, shop.PathCG })
        {
            page.alpha = 0f;
            page.interactable = false;
            page.blocksRaycasts = false;
        }
        Find("Canvas/ShopUICtrl/AreaSkinUICtrl").transform.SetParent(shop.AreaCG.transform, false);
        Find("Canvas/ShopUICtrl/PathSkinUICtrl").transform.SetParent(shop.PathCG.transform, false);
        foreach (KeyValuePair<string, string> h in Holders)
            Find(h.Key).transform.SetParent(Find(h.Value).transform, false);
    }

    GameObject MakePath(string path)
    {
        string[] names = path.Split('/');
        GameObject parent = null;
        GameObject go = null;
        for (int i = 0; i < names.Length; i++)
        {
            go = parent == null ? Roots.Find(r => r.name == names[i]) : Child(parent, names[i]);
            if (go == null)
            {
                go = new GameObject(names[i]);
                if (parent == null)
                    Roots.Add(go);
                else
                    go.transform.SetParent(parent.transform, false);
            }
            parent = go;
        }
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        Transform t = parent.transform.Find(name);
        return t == null ? null : t.gameObject;
    }

    static Type[] ResolveTypes(string list)
    {
        return list.Split(',').Select(s => ResolveType(s.Trim())).Where(t => t != null).ToArray();
    }

    static Type ResolveType(string name)
    {
        foreach (string prefix in new[] { "", "UnityEngine.", "UnityEngine.UI." })
        {
            Type t = Game.GetType(prefix + name);
            if (t != null)
                return t;
        }
        Console.WriteLine("scene: no type " + name);
        return null;
    }

    // The fields the engine serializes: public ones and [SerializeField] private ones, not static,
    // not [NonSerialized], declared by the script's own classes.
    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (Type t = type; t != null && IsGameType(t); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly)
                    yield return f;
    }

    // The game's own classes (not the engine's or a library's stand-in).
    static bool IsGameType(Type t)
    {
        return t.Namespace == null || t.Namespace == "ZALNERIO" ? t.Assembly == Game && !IsStandIn(t) : false;
    }

    static bool IsStandIn(Type t)
    {
        return t.Name.StartsWith("ETC") || t == typeof(object);
    }

    void Fill(object target, GameObject owner, string className, int depth)
    {
        foreach (FieldInfo f in SerializedFields(target.GetType()))
        {
            string key = className + "." + f.Name;
            Type type = f.FieldType;
            object value = f.GetValue(target);
            string prefab;
            if (Prefabs.TryGetValue(key, out prefab))
            {
                f.SetValue(target, Resources.Load(prefab));
                if (f.GetValue(target) == null)
                    Console.WriteLine("scene: no prefab " + prefab + " for " + key);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                if (value == null || !(UnityEngine.Object)value)
                    f.SetValue(target, Reference(owner, f.Name, type, key, depth));
            }
            else if ((type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))) && Serialized(Element(type)))
            {
                IList list = value as IList;
                if (list == null || list.Count == 0)
                    f.SetValue(target, MakeList(owner, f.Name, type, key, depth));
            }
            else if (type == typeof(string))
            {
                if (value == null)
                    f.SetValue(target, "");
            }
            else if (type.IsClass && type.IsSerializable && !type.IsAbstract && IsGameType(type) && value == null && depth < MaxDepth)
            {
                object plain = Activator.CreateInstance(type, true);
                Fill(plain, owner, type.Name, depth + 1);
                f.SetValue(target, plain);
            }
        }
    }

    object Reference(GameObject owner, string name, Type type, string key, int depth)
    {
        // A reference to one of the scene's scripts (or the camera, canvas...) is that object.
        if (typeof(Component).IsAssignableFrom(type) && type != typeof(CanvasGroup) && type != typeof(Transform) && type != typeof(RectTransform))
        {
            Component c = sceneComponents.Find(s => type.IsInstanceOfType(s));
            if (c != null)
                return c;
        }
        if (type == typeof(CanvasGroup) && OwnGroupNames.Contains(name) && (owner.GetComponent<CanvasGroup>() != null || depth > 0))
            return owner.GetComponent<CanvasGroup>() ?? owner.AddComponent<CanvasGroup>();
        return Placeholder(owner, name, type, key, depth);
    }

    static Type Element(Type listType)
    {
        return listType.IsArray ? listType.GetElementType() : listType.GetGenericArguments()[0];
    }

    // The element types the engine keeps in a list: objects, plain values and [Serializable]
    // classes (a list of anything else stays null).
    static bool Serialized(Type t)
    {
        return typeof(UnityEngine.Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string)
            || (t.IsValueType && t.Namespace == "UnityEngine") || (t.IsSerializable && IsGameType(t));
    }

    IList MakeList(GameObject owner, string name, Type type, string key, int depth)
    {
        Type element = Element(type);
        List<object> items = new List<object>();
        string group;
        if (SpriteNames.TryGetValue(key, out group))
        {
            foreach (string id in Ids(group))
            {
                UnityEngine.Object sprite = Blank(element, id);
                items.Add(sprite);
            }
        }
        else if (typeof(UnityEngine.Object).IsAssignableFrom(element) || element == typeof(Color))
        {
            int count = ListSizes.TryGetValue(key, out group) ? Ids(group).Count : DefaultListLength;
            for (int i = 0; i < count; i++)
                items.Add(element == typeof(Color) ? (object)Color.white : Placeholder(owner, name + "[" + i + "]", element, key, depth));
        }
        IList list;
        if (type.IsArray)
        {
            list = Array.CreateInstance(element, items.Count);
            for (int i = 0; i < items.Count; i++)
                list[i] = items[i];
        }
        else
        {
            list = (IList)Activator.CreateInstance(type);
            foreach (object o in items)
                list.Add(o);
        }
        return list;
    }

    // The ids of a config table, in table order.
    static List<string> Ids(string group)
    {
        SnakeGameData data = MyinfoData.gameData;
        List<string> ids = new List<string>();
        if (data == null)
            return ids;
        switch (group)
        {
            case "head": ids.AddRange(data._HeadSkinConfigure.Select(r => r.headID)); break;
            case "area": ids.AddRange(data._AreaSkinConfigure.Select(r => r.areaID)); break;
            case "path": ids.AddRange(data._PathSkinConfigure.Select(r => r.pathID)); break;
            case "pathColor": ids.AddRange(data._PathColorConfigure.Select(r => r.pathColorID)); break;
            case "skin": ids.AddRange(Ids("head").Concat(Ids("area")).Concat(Ids("path"))); break;
            case "rank": ids.AddRange(new[] { "1", "2", "3" }); break;
            case "sign": ids.AddRange(data._SignAwardConfig.Select(r => r.ToString())); break;
        }
        return ids;
    }

    // A blank stand-in for a reference: a child object named after the field (carrying the
    // component when the type is one), or a new blank asset.
    object Placeholder(GameObject owner, string name, Type type, string key, int depth)
    {
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = new GameObject(name);
            // The button that opens a hidden panel is on the main menu ("ShopUICtrl.OpenBtn").
            if (type == typeof(Button) && depth == 0 && name.StartsWith("open", StringComparison.OrdinalIgnoreCase) && owner.GetComponent<CanvasGroup>() != null)
            {
                go.name = key;
                go.transform.SetParent(menu.transform, false);
            }
            else
            {
                go.transform.SetParent(owner.transform, false);
            }
            string parts;
            if (Parts.TryGetValue(key, out parts))
                AddParts(go, parts, depth);
            if (type == typeof(GameObject))
                return go;
            if (typeof(Transform).IsAssignableFrom(type))
                return go.transform;
            Component c = AddComponent(go, Concrete(type), depth);
            string label;
            if (c is Text && Labels.TryGetValue(key, out label))
                ((Text)c).text = label;
            return c;
        }
        return Blank(type, name);
    }

    void AddParts(GameObject go, string parts, int depth)
    {
        string[] p = parts.Split(':');
        GameObject target = go;
        if (p[0].Trim() != "")
        {
            target = new GameObject(p[0].Trim());
            target.transform.SetParent(go.transform, false);
        }
        foreach (Type t in ResolveTypes(p[1]))
            AddComponent(target, t, depth);
    }

    Component AddComponent(GameObject go, Type type, int depth)
    {
        Component c = go.GetComponent(type) ?? go.AddComponent(type);
        if (c is TextViewCtrl && ((TextViewCtrl)c).text == null)
            ((TextViewCtrl)c).text = go.GetComponent<Text>() ?? go.AddComponent<Text>();
        // What the engine's own widgets come with: a label keeps its text id holder (id 0 leaves
        // the text as it is; most labels carry one), a button its image.
        if (c is Text && go.GetComponent<TextViewCtrl>() == null)
            go.AddComponent<TextViewCtrl>().text = (Text)c;
        if (c is Button && go.GetComponent<Image>() == null)
            ((Button)c).image = go.AddComponent<Image>();
        if (IsGameType(type))
        {
            if (depth < MaxDepth)
                Fill(c, go, type.Name, depth + 1);
        }
        else
        {
            FillAssets(c);
        }
        return c;
    }

    // An engine component's asset properties (sprite, material, mesh...) get blank assets.
    static void FillAssets(Component c)
    {
        foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0)
                continue;
            Type t = p.PropertyType;
            if (!typeof(UnityEngine.Object).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
                continue;
            if ((UnityEngine.Object)p.GetValue(c) == null)
                p.SetValue(c, Blank(t, p.Name));
        }
    }

    // The first class that can be made for an abstract declared type (Renderer, Graphic, Collider).
    static Type Concrete(Type type)
    {
        if (!type.IsAbstract)
            return type;
        return Game.GetTypes().First(t => type.IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType);
    }

    static UnityEngine.Object Blank(Type type, string name)
    {
        type = Concrete(type);
        // The constructor with the fewest arguments, given nulls (a Material of no shader).
        ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(c => c.GetParameters().All(p => !p.ParameterType.IsValueType))
            .OrderBy(c => c.GetParameters().Length).FirstOrDefault();
        UnityEngine.Object o;
        if (ctor != null)
            o = (UnityEngine.Object)ctor.Invoke(new object[ctor.GetParameters().Length]);
        else
            o = (UnityEngine.Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        o.name = name;
        return o;
    }

    // The object at a '/'-separated path of names from a root, or null.
    public GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject go = Roots.Find(r => r && r.name == names[0]);
        for (int i = 1; i < names.Length && go != null; i++)
            go = Child(go, names[i]);
        return go;
    }

    public static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.gameObject.name + "/" + path;
        return path;
    }

    // Every live object under the scene's roots, depth first.
    public IEnumerable<GameObject> All()
    {
        foreach (GameObject root in Roots.ToArray())
            if (root)
                foreach (GameObject go in Walk(root))
                    yield return go;
    }

    static IEnumerable<GameObject> Walk(GameObject go)
    {
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
            foreach (GameObject child in Walk(go.transform.GetChild(i).gameObject))
                yield return child;
    }
}
