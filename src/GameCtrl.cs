/*
 * Runs one Unity scene of a grid-based capture game built on Entitas. It creates the camera, map
 * background, wall, prop spawner and gas entities, then the local player and tiers of AI players,
 * and it places each player on the cell map that MapTools holds. Control moves through game
 * events: GameCtrlEventListener handles each GameStatusType, starts coroutines such as
 * waitStartGame, and stores the new status only after it has handled it. Placing a player is a
 * round trip: getRandomPosition picks a cell and raises evtGetRandomPositionSuccess, and
 * getPosition decodes the text key to spawn, respawn, revive or remove that player. The static
 * helpers setBornCapture, ResetCapture and ReseSign write cell ownership and keep each player's
 * sign and capture boundaries matched to it. Materials are copies of the sprite material that
 * initRotine captures, so initRotine must run before any player, prop or gas entity is made.
 */
using UnityEngine;
using UnityEngine.Events;
using Entitas;
using DG.Tweening;
using System.Text;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;
using UniRx;

/// <summary>
/// One instance per scene is expected: Awake stores it in the static instance, OnDestroy clears it,
/// and the static cell helpers read cameraGroup, which only Awake assigns.
/// </summary>
public class GameCtrl : MonoBehaviour
{
    /// <summary>
    /// Static palette of eight opaque colours, each channel written as a 0–255 value divided by 255
    /// so it falls in Unity's 0–1 range.
    /// </summary>
    public static Color[] invincibleColors = new Color[] {
        new Color(242f/255f, 80f/255f, 80f/255f, 1),
        new Color(1, 240f/255f, 107f/255f, 1),
        new Color(58f/255f, 1, 174f/255f, 1),
        new Color(75f/255f, 233f/255f, 1, 1),
        new Color(99f/255f, 130f/255f, 1, 1),
        new Color(167f/255f, 68f/255f, 1, 1),
        new Color(221f/255f, 84f/255f, 229f/255f, 1),
        new Color(221f/255f, 84f/255f, 81f/255f, 1)
    };

    public Sprite headBgSprite;
    public Sprite headCircleSprite;

    /// <summary>
    /// Nine head frame lists set in the Inspector; Awake adds them in order to
    /// headTransformSpritsSet, so suit index 0 is Set1 and suit index 8 is Set9.
    /// </summary>
    public List<Sprite> headTransformSpritsSet1;
    public List<Sprite> headTransformSpritsSet2;
    public List<Sprite> headTransformSpritsSet3;
    public List<Sprite> headTransformSpritsSet4;
    public List<Sprite> headTransformSpritsSet5;
    public List<Sprite> headTransformSpritsSet6;
    public List<Sprite> headTransformSpritsSet7;
    public List<Sprite> headTransformSpritsSet8;
    public List<Sprite> headTransformSpritsSet9;

    public List<List<Sprite>> headTransformSpritsSet;

    /// <summary>
    /// Indexed by VIP suit index: CreatePlayers uses an entry only for indices below 4, and
    /// ChangeAiVipSuit receives values from 0 to 3.
    /// </summary>
    public List<Sprite> landSprite;

    public List<Color> vipcolors;

    /// <summary>
    /// Clock seconds taken in Awake; gameCtrlDelay subtracts it from the current time, and the
    /// score guide needs at least 300 seconds since then.
    /// </summary>
    private int runTimeSec = 0;

    public static GameCtrl instance;
    /// <summary>
    /// In Battlegrounds, false while a round is being built (the game-model subscription and
    /// waitStartGame clear it) and true once every player is placed; other modes set it true at
    /// once.
    /// </summary>
    public bool ready = false;
    public bool isRun = false;

    private Contexts ctx;
    private Systems system;

    private Mesh drawMesh;

    public GameObject drawMeshGO;

    public GameObject backGroundGo;

    public Sprite wallSprite;
    public Sprite wallSingleSprite;

    public static Mesh wallSingleMesh;
    public static Material wallSingleMat;
    public static Vector2 wallSingleSize;

    private Material drawMat;
    private Material drawBGMat;
    private Material drawWallMat;

    /// <summary>
    /// Sprite names in TBSprits, captureSprite, PathColorSprits and pathIDSprits are parsed with
    /// int.Parse as ids, so each name must be a plain integer; the index lists further down hold
    /// positions in these collections, not ids.
    /// </summary>
    public List<Sprite> TBSprits;
    public List<Sprite> PathColorSprits;
    public Sprite[] pathIDSprits;
    private AiCountConfigure aicountConfig;

    public GameObject playerCollider;
    public GameObject propCollider;
    public GameObject wallCollider;

    public Sprite propSprite;
    public Sprite gasSprite;

    private GameEntity ai;

    public static int allcount = 0;

    public Sprite[] captureSprite;
    /// <summary>
    /// Number of "_start" placements handled in Battlegrounds since the last reset; waitStartGame
    /// waits until it reaches allcount plus one for the local player.
    /// </summary>
    private int count = 0;

    /// <summary>
    /// Cached yield instructions, so the focus and status coroutines reuse the same objects instead
    /// of allocating one per call.
    /// </summary>
    private WaitForSeconds waitTime = new WaitForSeconds(0.5f);
    private WaitForSeconds waitTime1 = new WaitForSeconds(0.8f);

    /// <summary>
    /// When curDemoType is Prop, CreatePlayers and the human respawn branch of getPosition give the
    /// player a prop straight away: curPropIndex 0 gives SpeedUp and any other value gives Bigger.
    /// </summary>
    public static int curPropIndex = 0;
    public static VideoDemoType curDemoType = VideoDemoType.None;

    /// <summary>
    /// Counts the revive prompts offered this round; gameCtrlDelay clears canRevive when it reaches
    /// CAN_REVIVE_TIMES, and startGame and reStartGame reset both.
    /// </summary>
    private int curReviveTimes = 0;

    private const int CAN_REVIVE_TIMES = 3;

    public static bool gameStatus = false;
    public static string mapId = "map1";
    /// <summary>
    /// Static flag raised by gameCtrlDelay and lowered when reviveToGame or gotoGameOverUI is
    /// handled.
    /// </summary>
    public static bool inReviving = false;

    private IGroup<GameEntity> gasGroup;
    private IGroup<GameEntity> propsGroup;
    /// <summary>
    /// Scale given to the background entity in initRotine.
    /// </summary>
    private float bgwx = 3.674f;
    private float bgwy = 4.772f;

    /// <summary>
    /// Handle to the running PlayingTimeRotine; GameCtrlEventListener stops it on every status
    /// event and restarts it only for startGame, reviveToGame and reStartGame.
    /// </summary>
    private Coroutine timeCT;
    private int _time;

    private IGroup<GameEntity> players;
    private Map signMap;
    private Map captureMap;
    private static int num = 0;
    private static Map _map;

    /// <summary>
    /// Scratch copies of the camera boundary that ResetCapture fills in; they are static because
    /// ResetCapture is static.
    /// </summary>
    private static int minX = 0;
    private static int maxX = 0;
    private static int minY = 0;
    private static int maxY = 0;

    /// <summary>
    /// Static so the static helpers can reach the camera entity; Awake assigns it.
    /// </summary>
    private static IGroup<GameEntity> cameraGroup;

    /// <summary>
    /// ResetCapture writes these into an emptied capture boundary: min X has x 1000 and max X has x
    /// 0, min Y has y 1000 and max Y has y 0, so each minimum lies past its maximum until cells are
    /// added again.
    /// </summary>
    private static Vector2 rightPoint = Vector2.zero;
    private static Vector2 leftPoint = Vector2.right * 1000;
    private static Vector2 upPoint = Vector2.zero;
    private static Vector2 downPoint = Vector2.up * 1000;
    /// <summary>
    /// Scratch cell coordinates for setBornCapture, static because that method is static.
    /// </summary>
    private static int x = 0;
    private static int y = 0;
    private Map map;

    /// <summary>
    /// Positions still free in each sprite collection for AI picks. initList refills them and every
    /// pick removes its entry, so the AIs of one round look different from each other until a list
    /// runs out.
    /// </summary>
    private List<int> headList = new List<int>();
    private List<int> captureList = new List<int>();
    private List<int> pathColorList = new List<int>();
    private List<int> pathIDList = new List<int>();


    /// <summary>
    /// Holds realtimeSinceStartup when a round starts; on game over it is overwritten with the
    /// seconds played.
    /// </summary>
    private double gameTime = 0;
    /// <summary>
    /// Clock seconds when the current life began; 0 means no life is being timed, and
    /// SurvivalTimeTrigger and the game-over branch then report nothing.
    /// </summary>
    private int singleRoundTime = 0;
    private bool canRevive = true;
    /// <summary>
    /// Cleared while waitStartGame rebuilds a Battlegrounds round and set again when that rebuild
    /// ends.
    /// </summary>
    public bool battleStatus = true;

    /// <summary>
    /// Awake sets this to an empty list; nothing in this class adds to it.
    /// </summary>
    public List<int> NewUnlockList { get; private set; }

    /// <summary>
    /// Sets up the parts that need no map data: the singleton, the system feature, the event
    /// listeners, the entity groups and the suit list. The camera, map and wall entities wait for
    /// initRotine.
    /// </summary>
    void Awake()
    {
        instance = this;
        ctx = Contexts.sharedInstance;

        // Only LogicSystem is added. Update executes it every frame, but Initialize runs later,
        // inside initRotine.
        system = new Feature("System")
            .Add(new LogicSystem(ctx));

        // Every listener added here is removed in OnDestroy; a new listener needs a matching
        // removal there.
        GameEvent.evtGameCtrl.AddListener(GameCtrlEventListener);
        GameEvent.gameinitEvt.AddListener(init);
        GameEvent.evtGetRandomPositionSuccess.AddListener(getPosition);
        GameEvent.evtGameCtrlDelay.AddListener(gameCtrlDelay);

        NewUnlockList = new List<int>();

        propsGroup = ctx.game.GetGroup(GameMatcher.Prop);
        players = ctx.game.GetGroup(GameMatcher.Player);
        gasGroup = ctx.game.GetGroup(GameMatcher.Gas);
        cameraGroup = ctx.game.GetGroup(GameMatcher.Camera);

        // Switching to Battlegrounds clears ready and count so waitStartGame can count placements
        // from zero; any other model marks the scene ready at once.
        GlobalPersistanceData.Instance.CurrentGameModel.Subscribe(x =>
        {
            if (x == GameModel.Battlegrounds)
            {
                ready = false;
                count = 0;
            }
            else
            {
                ready = true;
            }
        });

        runTimeSec = ToolsUtil.GetSecondsByCurrentTime();

        // Order matters: list position is the suit index that GetNextHeadTransform takes.
        headTransformSpritsSet = new List<List<Sprite>>();
        headTransformSpritsSet.Add(headTransformSpritsSet1);
        headTransformSpritsSet.Add(headTransformSpritsSet2);
        headTransformSpritsSet.Add(headTransformSpritsSet3);
        headTransformSpritsSet.Add(headTransformSpritsSet4);
        headTransformSpritsSet.Add(headTransformSpritsSet5);
        headTransformSpritsSet.Add(headTransformSpritsSet6);
        headTransformSpritsSet.Add(headTransformSpritsSet7);
        headTransformSpritsSet.Add(headTransformSpritsSet8);
        headTransformSpritsSet.Add(headTransformSpritsSet9);

        // On first launch the stored day is set to today. Because gameCtrlDelay also requires a
        // different day, the score guide can't appear on the first day of use.
        string lastScoreDay = PlayerPrefs.GetString("lastscoretime", string.Empty);
        if (lastScoreDay == string.Empty)
        {
            lastScoreDay = System.DateTime.Today.ToString();
            PlayerPrefs.SetString("lastscoretime", lastScoreDay);
        }
    }

    /// <summary>
    /// Builds the cell map for mapId; initRotine, getRandomPosition and every cell helper read
    /// cells from MapTools afterwards.
    /// </summary>
    void Start()
    {
        MapTools.instance.initMap(mapId);
        gameStatus = true;
    }

    /// <summary>
    /// After four seconds, raises startGame through the same event GameCtrlEventListener listens
    /// to.
    /// </summary>
    IEnumerator waitStart()
    {
        yield return new WaitForSeconds(4f);
        GameEvent.evtGameCtrl.Invoke(GameStatusType.startGame);
    }

    /// <summary>
    /// Runs the Entitas systems each frame, with Execute first and Cleanup after it.
    /// </summary>
    void Update()
    {
        system.Execute();
        system.Cleanup();
    }

    /// <summary>
    /// The waits add up, so survival is reported 31, 151 and 301 seconds after the coroutine
    /// starts. A status change stops the coroutine through timeCT.
    /// </summary>
    private IEnumerator PlayingTimeRotine()
    {
        yield return new WaitForSeconds(31);
        SurvivalTimeTrigger();
        yield return new WaitForSeconds(120);
        SurvivalTimeTrigger();
        yield return new WaitForSeconds(150);
        SurvivalTimeTrigger();
        yield return null;
    }

    /// <summary>
    /// 记录存活时长
    /// </summary>
    private void SurvivalTimeTrigger() // 玩家存活时长(秒为单位)
    {
        // Reports only while a life is being timed and the stored status is one of the three
        // playing statuses.
        if (singleRoundTime > 0)
        {
            if (GlobalPersistanceData.Instance.CurrentGameStatuType.Value == GameStatusType.startGame ||
                GlobalPersistanceData.Instance.CurrentGameStatuType.Value == GameStatusType.reviveToGame ||
                GlobalPersistanceData.Instance.CurrentGameStatuType.Value == GameStatusType.reStartGame)
            {
                // For example, a life that began at clock second 1000 and is checked at 1151
                // reports 151.
                int intervalTime = ToolsUtil.GetSecondsByCurrentTime() - singleRoundTime;
                Debug.LogError("game interval = " + intervalTime);
                GameEvent.evtTaskCtrl.Invoke(TaskType.survivalseconds, intervalTime);
            }
        }
    }

    /// <summary>
    /// Coroutine started by its string name from OnApplicationFocus; sets gameStatus half a second
    /// later.
    /// </summary>
    IEnumerator waitTimeRotine()
    {
        yield return waitTime;
        gameStatus = true;
    }

    /// <summary>
    /// Same as waitTimeRotine but with the 0.8-second wait.
    /// </summary>
    IEnumerator waitGameStatusRotine()
    {
        yield return waitTime1;
        gameStatus = true;
    }

    /// <summary>
    /// On each regain of focus, gameStatus is set true again after waitTime.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            StartCoroutine("waitTimeRotine");
        }
    }

    /// <summary>
    /// Removes exactly the four listeners added in Awake, then tears the systems down and clears
    /// the singleton.
    /// </summary>
    void OnDestroy()
    {
        GameEvent.evtGameCtrl.RemoveListener(GameCtrlEventListener);
        GameEvent.evtGetRandomPositionSuccess.RemoveListener(getPosition);
        GameEvent.evtGameCtrlDelay.RemoveListener(gameCtrlDelay);
        GameEvent.gameinitEvt.RemoveListener(init);

        system.TearDown();

        instance = null;
    }

    /// <summary>
    /// 判断是否是第一人
    /// </summary>
    private void initNoviceGuidance()
    {
        if (GlobalPersistanceData.Instance.firstPlayer.Value)
        {
        }
    }

    /// <summary>
    /// 初始化地图
    /// </summary>
    void init()
    {
        // initRotine is started by name, so stopping it by name ends an earlier run before a new
        // one begins and camera or map entities are not built twice in parallel.
        StopCoroutine("initRotine");
        StartCoroutine("initRotine", GlobalPersistanceData.Instance.firstPlayer.Value);
    }


    /// <summary>
    /// 创建相机
    /// </summary>
    /// <returns></returns>
    IEnumerator initRotine(bool novice)
    {
        // Begin button event with false as the second argument first; the same event fires with
        // true once setup finishes.
        UIEvent.evtBeginbtn.Invoke(GlobalPersistanceData.Instance.firstPlayer.Value, false);

        system.Initialize();

        GameEntity cameraEntity = ctx.game.CreateEntity();
        cameraEntity.isCamera = true;
        // Camera values come from config text and are parsed with the invariant culture, so a '.'
        // decimal point reads the same on any device locale.
        cameraEntity.AddCameraDistance(float.Parse(MyinfoData.getCameraConfigure().maxValue, CultureInfo.InvariantCulture), float.Parse(MyinfoData.getCameraConfigure().minValue, CultureInfo.InvariantCulture), float.Parse(MyinfoData.getCameraConfigure().deathValue, CultureInfo.InvariantCulture));
        cameraEntity.AddCameraA(float.Parse(MyinfoData.getCameraConfigure().A, CultureInfo.InvariantCulture));

        cameraEntity.AddPosition(Vector3.zero);
        cameraEntity.AddCameraSize(float.Parse(MyinfoData.getCameraConfigure().minValue, CultureInfo.InvariantCulture));
        // AddPosition and AddCameraSize give the entity its components; the Replace calls then set
        // the map-center world position and the minimum size.
        cameraEntity.ReplacePosition(MapTools.instance.getMapes(MapTools.instance.mapCenter).worldPosition);
        cameraEntity.ReplaceCameraSize(float.Parse(MyinfoData.getCameraConfigure().minValue, CultureInfo.InvariantCulture));
        cameraEntity.AddCameraBoundary(Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero);

        // The MeshFilter mesh and the sprite material come from template objects that are then
        // hidden; every entity made later reuses this mesh and copies this material.
        drawMesh = drawMeshGO.GetComponent<MeshFilter>().sharedMesh;
        drawMeshGO.SetActive(false);

        drawMat = backGroundGo.GetComponent<SpriteRenderer>().sharedMaterial;
        backGroundGo.SetActive(false);

        // A new Material per use, so changing one entity's texture leaves the shared template
        // material alone.
        drawBGMat = new Material(drawMat);
        drawBGMat.mainTexture = backGroundGo.GetComponent<SpriteRenderer>().sprite.texture;
        MapInfoConfigure map = MyinfoData.getMapInfoConfigure(mapId);
        aicountConfig = MyinfoData.GetAiRankConfigure(GlobalPersistanceData.Instance.CurrentAIRank.Value);

        GameEntity mapEntity = ctx.game.CreateEntity();
        mapEntity.isMapBackGround = true;
        mapEntity.AddMesh(drawMesh);
        // Map length and width are read with int.Parse, so these config fields must be whole
        // numbers.
        mapEntity.AddMapSize(int.Parse(map.bg_length), int.Parse(map.bg_width));
        mapEntity.AddMaterial(drawBGMat);
        mapEntity.AddDepth(DrawDepth.backGround);
        mapEntity.AddAngle(0);
        mapEntity.AddAlpha(1);
        mapEntity.AddScale(new Vector2(bgwx, bgwy));

        drawWallMat = new Material(drawMat);
        drawWallMat.mainTexture = wallSprite.texture;
        //创建墙体

        GameEntity wallEntity = ctx.game.CreateEntity();
        // One wall entity, sized by the map length from config, with its own copy of the material.
        wallEntity.isWall = true;
        wallEntity.AddMesh(drawMesh);
        wallEntity.AddMaterial(drawWallMat);
        wallEntity.AddDepth(DrawDepth.wall);
        wallEntity.AddAngle(0);
        wallEntity.AddAlpha(1);
        wallEntity.AddLength(int.Parse(map.length));
        wallEntity.AddScale(new Vector2(0.67f, 0.58f));
        // Three frames pass before the single-wall data is set, and three more before the UI and
        // status events are raised.
        yield return null;
        yield return null;
        yield return null;
        // Static, so code outside this instance can draw single wall pieces with this material,
        // mesh and size.
        wallSingleMat = new Material(drawMat);
        wallSingleMat.mainTexture = wallSingleSprite.texture;
        wallSingleMesh = drawMesh;
        wallSingleSize = new Vector2(0.62f, 1.07f);

        yield return null;
        yield return null;
        yield return null;

        // firstGotoMainUI is handled at once by GameCtrlEventListener, which runs initAI; the prop
        // spawner entity is created only after that returns.
        UIEvent.evtBeginbtn.Invoke(novice, true);
        GameEvent.evtGameCtrl.Invoke(GameStatusType.firstGotoMainUI);
        createPropEntity();
    }

    /// <summary>
    /// Places a scripted AI 25 columns left of the map center, facing up-right and already moving.
    /// </summary>
    private void createAIInNovice()
    {
        GameEntity playerEntity = ctx.game.CreateEntity();
        playerEntity.isAI = true;
        playerEntity.isNovice = true;
        playerEntity.AddNoviceType(NoviceType.none);
        // Passes isAI false and pathID -1, so CreatePlayers gives this AI no path sprite.
        CreatePlayers(playerEntity, 1, 1004, 2004, 4002, new UserInfo("James"), false, 0, false, -1);
        setPlayerMap(playerEntity, MapTools.instance.getMapes(MapTools.instance.maxX / 2 - 25, MapTools.instance.maxY / 2));
        playerEntity.ReplaceDirection((Vector3.up + Vector3.right).normalized);
        playerEntity.ReplaceNextDirection((Vector3.up + Vector3.right).normalized);
        playerEntity.ReplaceMove(true);

    }

    /// <summary>
    /// Places the local player at the map center with its saved head, area, colour and path, facing
    /// up with NoviceType up.
    /// </summary>
    private void createMineInNovice()
    {
        GameEntity plyaerEntity = ctx.game.CreateEntity();
        plyaerEntity.isNovice = true;
        CreatePlayers(plyaerEntity, MyinfoData.ID, GlobalPersistanceData.Instance.CurrentHeadID.Value, GlobalPersistanceData.Instance.CurrentAreaID.Value,
             GlobalPersistanceData.Instance.CurrentPathColor.Value, new UserInfo(GlobalPersistanceData.Instance.MyName.Value), false, 0, false,
             GlobalPersistanceData.Instance.CurrentPathID.Value);
        setPlayerMap(plyaerEntity, MapTools.instance.getMapes(MapTools.instance.maxX / 2, MapTools.instance.maxY / 2));
        plyaerEntity.ReplaceDirection(Vector3.up);
        plyaerEntity.ReplaceNextDirection(Vector3.up);
        plyaerEntity.AddNoviceType(NoviceType.up);
        plyaerEntity.ReplaceMove(true);
    }

    /// <summary>
    /// 创建道具
    /// </summary>
    private void createPropEntity()
    {
        // Spawner entity for props; its ticks are counted in frames.
        GameEntity entity = ctx.game.CreateEntity();
        entity.isCreateProp = true;

        Material material = new Material(drawMat);
        material.mainTexture = propSprite.texture;

        entity.AddMesh(drawMesh);
        entity.AddMaterial(material);
        entity.AddDepth(DrawDepth.prop);
        entity.AddAngle(0);
        entity.AddAlpha(1);
        entity.AddScale(new Vector2(0.66f, 0.58f));
        // Both ticks start at newPropTimer seconds times FPSCtrl.FPS; a timer of 5 at 30 FPS gives
        // 150 frames.
        entity.AddAICurrentTick(float.Parse(MyinfoData.getCreatPropConfigure().newPropTimer, CultureInfo.InvariantCulture) * FPSCtrl.FPS);
        entity.AddAITick(float.Parse(MyinfoData.getCreatPropConfigure().newPropTimer, CultureInfo.InvariantCulture) * FPSCtrl.FPS);
        entity.AddSpeed(float.Parse(MyinfoData.getCreatPropConfigure().speed, CultureInfo.InvariantCulture));

    }

    /// <summary>
    /// Creates the gas entity for a Battlegrounds round, at stage index 1 and with both lengths
    /// equal to the map length from config.
    /// </summary>
    private void CreateGasEntity()
    {
        GameEntity entity = ctx.game.CreateEntity();
        entity.isGas = true;
        entity.AddGasWinState(false);

        entity.AddGasRestart(true);
        entity.AddGasIndex(1);
        entity.AddGasTotalLength(float.Parse(MyinfoData.getMapInfoConfigure(mapId).length, CultureInfo.InvariantCulture));
        entity.AddGasCurLength(float.Parse(MyinfoData.getMapInfoConfigure(mapId).length, CultureInfo.InvariantCulture));
        entity.AddGasState(false);
        // Scale is drawn once per gas entity from the index1 range, with both ends included
        // because the float overload of Random.Range is used.
        float minscale = float.Parse(MyinfoData.getGasConfigure("index1").scale_min, CultureInfo.InvariantCulture);
        float maxscale = float.Parse(MyinfoData.getGasConfigure("index1").scale_max, CultureInfo.InvariantCulture);
        float scalevalue = UnityEngine.Random.Range(minscale, maxscale);
        entity.AddGasScale(scalevalue);
        entity.AddGasStaticTime(int.Parse(MyinfoData.getGasConfigure("index1").staticTime));
        entity.AddGasMoveTime(int.Parse(MyinfoData.getGasConfigure("index1").moveTime));

        Material material = new Material(drawMat);
        material.mainTexture = gasSprite.texture;

        entity.AddMesh(drawMesh);
        entity.AddMaterial(material);
        entity.AddDepth(DrawDepth.gas);
        entity.AddAngle(0);
        entity.AddAlpha(1);
        entity.AddScale(new Vector2(0.66f, 0.58f));
    }

    /// <summary>
    /// Sets the same values as CreateGasEntity on an existing gas entity, so a Battlegrounds
    /// restart reuses it instead of adding a second one.
    /// </summary>
    private void ReGasEntity(GameEntity GasEntity)
    {
        GasEntity.isGas = true;
        GasEntity.ReplaceGasWinState(false);

        GasEntity.ReplaceGasRestart(true);
        GasEntity.ReplaceGasIndex(1);
        GasEntity.ReplaceGasTotalLength(float.Parse(MyinfoData.getMapInfoConfigure(mapId).length, CultureInfo.InvariantCulture));
        GasEntity.ReplaceGasCurLength(float.Parse(MyinfoData.getMapInfoConfigure(mapId).length, CultureInfo.InvariantCulture));
        GasEntity.ReplaceGasState(false);
        float minscale = float.Parse(MyinfoData.getGasConfigure("index1").scale_min, CultureInfo.InvariantCulture);
        float maxscale = float.Parse(MyinfoData.getGasConfigure("index1").scale_max, CultureInfo.InvariantCulture);
        float scalevalue = UnityEngine.Random.Range(minscale, maxscale);
        GasEntity.ReplaceGasScale(scalevalue);
        GasEntity.ReplaceGasStaticTime(int.Parse(MyinfoData.getGasConfigure("index1").staticTime));
        GasEntity.ReplaceGasMoveTime(int.Parse(MyinfoData.getGasConfigure("index1").moveTime));

        Material material = new Material(drawMat);
        material.mainTexture = gasSprite.texture;

        GasEntity.ReplaceMesh(drawMesh);
        GasEntity.ReplaceMaterial(material);
        GasEntity.ReplaceDepth(DrawDepth.gas);
        GasEntity.ReplaceAngle(0);
        GasEntity.ReplaceAlpha(1);
        GasEntity.ReplaceScale(new Vector2(0.66f, 0.58f));
    }
    #region Helpers
    /// <summary>
    /// Gives a VIP AI the land sprite at index for both sign and capture cells and uses that same
    /// index as its path colour; TransformIndex goes back to 0.
    /// </summary>
    private void ChangeAiVipSuit(GameEntity playerEntity,int index)
    {
        playerEntity.isHeadTransform = true;
        playerEntity.ReplaceTransformIndex(0);

        Material signMaterial = new Material(drawMat);
        signMaterial.mainTexture = landSprite[index].texture;
        playerEntity.ReplacePlayerSignRenderer(drawMesh, signMaterial, DrawDepth.sign, 0, 0.1f, new Vector2(0.66f, 0.58f));

        Material captureMaterial = new Material(drawMat);
        captureMaterial.mainTexture = landSprite[index].texture;
        playerEntity.ReplacePlayerCaptureRenderer(drawMesh, captureMaterial, DrawDepth.capture, 0, 1f, new Vector2(0.68f, 0.6f));
        playerEntity.ReplacePathColor(index);
    }
    /// <summary>
    /// Puts the local player back on the saved head, area, path and colour selection, replacing any
    /// VIP look.
    /// </summary>
    private void BackDefaultSkin(GameEntity playerEntity)
    {
        int headID = GlobalPersistanceData.Instance.CurrentHeadID.Value;
        int areaID = GlobalPersistanceData.Instance.CurrentAreaID.Value;
        int pathcolor = GlobalPersistanceData.Instance.CurrentPathColor.Value;
        int pathID = GlobalPersistanceData.Instance.CurrentPathID.Value;

        Material headmaterial = new Material(drawMat);
        headmaterial.mainTexture = GetHeadSprite(headID).texture;
        playerEntity.ReplaceMaterial(headmaterial);

        Material signMaterial = new Material(drawMat);
        signMaterial.mainTexture = GetAreaSprite(areaID).texture;
        playerEntity.ReplacePlayerSignRenderer(drawMesh, signMaterial, DrawDepth.sign, 0, 0.1f, new Vector2(0.66f, 0.58f));

        Material captureMaterial = new Material(drawMat);
        captureMaterial.mainTexture = GetAreaSprite(areaID).texture;
        playerEntity.ReplacePlayerCaptureRenderer(drawMesh, captureMaterial, DrawDepth.capture, 0, 1f, new Vector2(0.68f, 0.6f));

        if (pathID != -1)
        {
            // The path sprite index is the last two digits minus 8, so id 109 picks
            // pathIDSprits[1]; only ids whose last two digits are 8 or more map to a sprite.
            playerEntity.ReplacePathID(pathID, pathIDSprits[pathID % 100 - 8]);
        }
        else
        {
            playerEntity.ReplacePathID(pathID, null);
        }

        playerEntity.ReplacePathColor(pathcolor);
    }
    /// <summary>
    /// Adds every component a player needs except Position, Direction, location and occupation,
    /// which setPlayerMap adds once a cell has been chosen.
    /// </summary>
    private void CreatePlayers(GameEntity playerEntity, int id, int headID, int areaID, int pathColor, UserInfo userInfo, bool isvip,int vipindex, bool isAI = true, int pathID = 0)
    {
        playerEntity.isPlayer = true;
        playerEntity.AddID(id);
        playerEntity.AddMesh(drawMesh);

        Material headmaterial = new Material(drawMat);
        // A head id of 100 or less leaves the head material without a texture set.
        if (headID > 100)
        {
            headmaterial.mainTexture = GetHeadSprite(headID).texture;
        }
        playerEntity.AddMaterial(headmaterial);

        Material signMaterial = new Material(drawMat);
        Material captureMaterial = new Material(drawMat);

        if (isvip)
        {
            playerEntity.isHeadTransform = true;
            playerEntity.AddTransformIndex(0);
            playerEntity.AddVipSuitIndex(vipindex);

            // VIP suits 0–3 take their land sprite and replace the path colour with the suit
            // index; suits 4 and up keep the area sprite and the given colour.
            if (vipindex < 4)
            {
                signMaterial.mainTexture = landSprite[vipindex].texture;
                captureMaterial.mainTexture = landSprite[vipindex].texture;
                pathColor = vipindex;
            }
            else
            {
                signMaterial.mainTexture = GetAreaSprite(areaID).texture;
                captureMaterial.mainTexture = GetAreaSprite(areaID).texture;
            }
        }
        else
        {
            playerEntity.isHeadTransform = false;
            signMaterial.mainTexture = GetAreaSprite(areaID).texture;
            captureMaterial.mainTexture = GetAreaSprite(areaID).texture;
        }

        // Video prop demo: the player starts with a prop already marked as used; in other cases
        // PropType is None.
        if (curDemoType == VideoDemoType.Prop)
        {
            Debug.Log("curPropIndex = " + curPropIndex);
            playerEntity.isVideoDemo = true;
            playerEntity.isPropTimeUsed = true;
            if (curPropIndex == 0)
            {
                playerEntity.AddPropType(PropType.SpeedUp);
            }
            else
            {
                playerEntity.AddPropType(PropType.Bigger);
            }
        }
        else
        {
            playerEntity.AddPropType(PropType.None);
            playerEntity.isVideoDemo = false;
            playerEntity.isPropTimeUsed = false;
        }

        playerEntity.AddPlayerSignRenderer(drawMesh, signMaterial, DrawDepth.sign, 0, 0.1f, new Vector2(0.66f, 0.66f));
        playerEntity.AddPlayerCaptureRenderer(drawMesh, captureMaterial, DrawDepth.capture, 0, 1f, new Vector2(0.68f, 0.68f));

        Material bgmaterial = new Material(drawMat);
        bgmaterial.mainTexture = headBgSprite.texture;
        playerEntity.AddHeadInvincible(bgmaterial);

        Material circlematerial = new Material(drawMat);
        circlematerial.mainTexture = headCircleSprite.texture;
        playerEntity.AddHeadCircle(circlematerial);

        playerEntity.AddDepth(DrawDepth.player);
        playerEntity.AddAngle(0);
        playerEntity.AddAlpha(1);
        // Speed and trail radius are config values in cells, multiplied by the cell length to give
        // world units.
        playerEntity.AddSpeed(float.Parse(MyinfoData.getPlayerPropertyConfigure(1).moveSpeed, CultureInfo.InvariantCulture) * MapSetting.hexagonLength);
        // Head scale is the base 0.66 by 0.66 times headSize from config; a headSize of 1.5 gives
        // 0.99 by 0.99.
        playerEntity.AddScale(new Vector2(0.66f, 0.66f) * float.Parse(MyinfoData.getPlayerPropertyConfigure(1).headSize, CultureInfo.InvariantCulture));
        playerEntity.AddSizePercent(0);
        playerEntity.AddKillCount(0);
        playerEntity.AddName(userInfo.name);
        playerEntity.AddCountry(userInfo.country);
        playerEntity.AddNoHealth(false);
        playerEntity.AddPlayerStartEnd(Vector2.zero, Vector2.zero);
        playerEntity.AddPlayerInHome(true);
        playerEntity.AddTrailRadius(float.Parse(MyinfoData.getOutSizeConfigure().OutSize, CultureInfo.InvariantCulture) * MapSetting.hexagonLength);
        // Starts at 7, the number of cells setBornCapture gives a new player.
        playerEntity.AddHoldSize(7);

        if (pathID != -1)
        {
            playerEntity.AddPathID(pathID, pathIDSprits[pathID % 100 - 8]);
        }
        else
        {
            playerEntity.AddPathID(pathID, null);
        }

        playerEntity.AddPathColor(pathColor);
        // No killer yet: id 0 and an empty name.
        playerEntity.AddKillByWho(0, string.Empty);

        playerEntity.AddSignBoundary(Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero);
        playerEntity.AddCaptureBoundary(Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero);

        playerEntity.AddPlayerUpdateCapture(false);
        playerEntity.AddAIDied(false);
        playerEntity.AddSignCount(0);
        playerEntity.AddMove(false);
    }

    /// <summary>
    /// Puts a player on a cell: sets position, links a collider object, points it toward the map
    /// center, records its cell and claims its starting cells.
    /// </summary>
    private void setPlayerMap(GameEntity playerEntity, Map map)
    {
        if (playerEntity.hasPosition)
        {
            playerEntity.ReplacePosition(map.worldPosition);
        }
        else
        {
            playerEntity.AddPosition(map.worldPosition);
        }

        // Each call instantiates a new collider object and links it to the entity.
        GameObject go = Instantiate(playerCollider);
        go.transform.position = map.worldPosition;
        go.transform.rotation = Quaternion.identity;
        go.LinkEntity(playerEntity);

        playerEntity.AddDirection(Vector3.up);
        playerEntity.AddNextDirection(Vector3.up);

        // Heading is picked by quadrant so the player moves toward the center: a cell right of and
        // above the center gives left-down, one left of and below gives right-up.
        if (map.mapPosition.x >= MapTools.instance.mapCenter.x && map.mapPosition.y >= MapTools.instance.mapCenter.y)
        {
            playerEntity.ReplaceNextDirection((Vector3.left + Vector3.down).normalized);
            playerEntity.ReplaceDirection(playerEntity.nextDirection.nextDirc);
        }
        else if (map.mapPosition.x >= MapTools.instance.mapCenter.x && map.mapPosition.y < MapTools.instance.mapCenter.y)
        {
            playerEntity.ReplaceNextDirection((Vector3.left + Vector3.up).normalized);
            playerEntity.ReplaceDirection(playerEntity.nextDirection.nextDirc);
        }
        else if (map.mapPosition.x < MapTools.instance.mapCenter.x && map.mapPosition.y >= MapTools.instance.mapCenter.y)
        {
            playerEntity.ReplaceNextDirection((Vector3.right + Vector3.down).normalized);
            playerEntity.ReplaceDirection(playerEntity.nextDirection.nextDirc);
        }
        else if (map.mapPosition.x < MapTools.instance.mapCenter.x && map.mapPosition.y < MapTools.instance.mapCenter.y)
        {
            playerEntity.ReplaceNextDirection((Vector3.right + Vector3.up).normalized);
            playerEntity.ReplaceDirection(playerEntity.nextDirection.nextDirc);
        }
        else
        {
            playerEntity.ReplaceNextDirection(Vector2.up);
            playerEntity.ReplaceDirection(playerEntity.nextDirection.nextDirc);
        }

        if (playerEntity.hasPlayerLocation)
        {
            playerEntity.ReplacePlayerLocation(map.mapPosition);
        }
        else
        {
            playerEntity.AddPlayerLocation(map.mapPosition);
        }

        // Claims the starting cells and resets both boundaries to this cell.
        setBornCapture(playerEntity, map.mapPosition);

        // AddPlayerOccupation and the Direction components are added, not replaced, so this runs
        // once per entity.
        playerEntity.AddPlayerOccupation(new List<int>());
        playerEntity.AddPlayerOccupationOther(0);
        // AIs start moving at once; the local player's Move is set by the caller.
        if (playerEntity.isAI)
        {
            playerEntity.ReplaceMove(true);
        }
    }

    /// <summary>
    /// Refills each free list with every position 0 to n-1 of its collection.
    /// </summary>
    private void initList()
    {
        headList.Clear();
        captureList.Clear();
        pathColorList.Clear();
        pathIDList.Clear();
        for (int i = 0; i < TBSprits.Count; i++)
        {
            headList.Add(i);
        }

        for (int j = 0; j < captureSprite.Length; j++)
        {
            captureList.Add(j);
        }

        for (int k = 0; k < PathColorSprits.Count; k++)
        {
            pathColorList.Add(k);
        }

        for (int l = 0; l < pathIDSprits.Length; l++)
        {
            pathIDList.Add(l);
        }
    }

    /// <summary>
    /// Removes by sprite id: finds the position whose sprite name parses to value, the last match
    /// winning, then removes that position.
    /// </summary>
    private void RemoveHeadListItem(int value,bool tag = false)
    {
        int index = 0;
        for (int i = 0; i < TBSprits.Count; i++)
        {
            if (value == int.Parse(TBSprits[i].name))
            {
                index = i;
            }
        }

        // With one int argument the compiler picks the overload without the optional flag, so this
        // removes by position rather than recursing.
        RemoveHeadListItem(index);
    }

    private void RemoveHeadListItem(int index)
    {
        if (headList.Contains(index))
        {
            headList.Remove(index);
        }
    }

    /// <summary>
    /// Takes a random free position and removes it: with 7 entries, a draw of 523 gives 523 % 7 =
    /// 5, so the entry at list position 5 is returned.
    /// </summary>
    private int getHeadId()
    {
        int randomId = UnityEngine.Random.Range(0, 1000) % headList.Count;
        int headID = headList[randomId];
        RemoveHeadListItem(headID);
        return headID;
    }

    private void RemoveCaptureListItem(int value,bool tag = false)
    {
        int index = 0;
        for (int i = 0; i < captureSprite.Length; i++)
        {
            if (value == int.Parse(captureSprite[i].name))
            {
                index = i;
            }
        }

        RemoveCaptureListItem(index);
    }

    private void RemoveCaptureListItem(int index)
    {
        if (captureList.Contains(index))
        {
            captureList.Remove(index);
        }
    }

    private int getCaptureId()
    {
        int randomId = UnityEngine.Random.Range(0, 1000) % captureList.Count;
        int captureId = captureList[randomId];
        RemoveCaptureListItem(captureId);
        return captureId;
    }

    private void RemovePathColorListItem(int value, bool tag = false)
    {
        int index = 0;
        for (int i = 0; i < PathColorSprits.Count; i++)
        {
            if (value == int.Parse(PathColorSprits[i].name))
            {
                index = i;
            }
        }

        RemovePathColorListItem(index);
    }

    private void RemovePathColorListItem(int index)
    {
        if (pathColorList.Contains(index))
        {
            pathColorList.Remove(index);
        }
    }

    private int getPathColorId()
    {
        // When every colour has been handed out, position 0 is returned and its colour is shared.
        if (pathColorList.Count == 0)
            return 0;

        int randomId = UnityEngine.Random.Range(0, 1000) % pathColorList.Count;
        int pathcolorId = pathColorList[randomId];
        RemovePathColorListItem(pathcolorId);
        return pathcolorId;
    }

    private void RemovePathIDListItem(int value, bool tag = false)
    {
        // -1 means no path, so there is nothing to remove.
        if (value == -1)
            return;

        int index = 0;
        for (int i = 0; i < pathIDSprits.Length; i++)
        {
            if (value == int.Parse(pathIDSprits[i].name))
            {
                index = i;
            }
        }

        RemovePathIDListItem(index);
    }

    private void RemovePathIDListItem(int index)
    {
        if (pathIDList.Contains(index))
        {
            pathIDList.Remove(index);
        }
    }

    private int getPathId()
    {
        int randomId = UnityEngine.Random.Range(0, 1000) % pathIDList.Count;
        int pathId = pathIDList[randomId];
        RemovePathIDListItem(pathId);
        return pathId;
    }

    /// <summary>
    /// Returns the first head sprite whose name equals the id as text, or the fresh Sprite made at
    /// the start if none does.
    /// </summary>
    private Sprite GetHeadSprite(int headID)
    {
        Sprite sprite = new Sprite();

        for (int i = 0; i < TBSprits.Count; i++)
        {
            if (TBSprits[i].name == headID.ToString())
            {
                sprite = TBSprits[i];
                break;
            }
        }

        return sprite;
    }

    /// <summary>
    /// Same lookup as GetHeadSprite, over captureSprite.
    /// </summary>
    private Sprite GetAreaSprite(int AreaID)
    {
        Sprite sprite = new Sprite();

        for (int i = 0; i < captureSprite.Length; i++)
        {
            if (captureSprite[i].name == AreaID.ToString())
            {
                sprite = captureSprite[i];
                break;
            }
        }

        return sprite;
    }
    #endregion
    /// <summary>
    /// Refills the free lists and takes out the local player's current picks, so no AI matches the
    /// player's head, area, colour or path until a list runs out.
    /// </summary>
    private void initAI()
    {
        initList();
        RemoveHeadListItem(GlobalPersistanceData.Instance.CurrentHeadID.Value, false);
        RemoveCaptureListItem(GlobalPersistanceData.Instance.CurrentAreaID.Value, false);
        RemovePathColorListItem(GlobalPersistanceData.Instance.CurrentPathColor.Value, false);
        RemovePathIDListItem(GlobalPersistanceData.Instance.CurrentPathID.Value, false);

        CreateAi(aicountConfig);
    }

    void CreateAi(AiCountConfigure aiCount)
    {
        StartCoroutine("CreateAiRotine", aiCount);
    }

    /// <summary>
    /// Waits four frames, then makes AI_1 to AI_10 tiers in order, with ids counting up from 1
    /// across all tiers.
    /// </summary>
    IEnumerator CreateAiRotine(AiCountConfigure aiCount)
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        int aiId = 0;
        List<int> aiCountDetail = new List<int>();
        // Each count must be an integer string; a tier with 0 creates no AI.
        aiCountDetail.Add(int.Parse(aiCount.AI_1));
        aiCountDetail.Add(int.Parse(aiCount.AI_2));
        aiCountDetail.Add(int.Parse(aiCount.AI_3));
        aiCountDetail.Add(int.Parse(aiCount.AI_4));
        aiCountDetail.Add(int.Parse(aiCount.AI_5));
        aiCountDetail.Add(int.Parse(aiCount.AI_6));
        aiCountDetail.Add(int.Parse(aiCount.AI_7));
        aiCountDetail.Add(int.Parse(aiCount.AI_8));
        aiCountDetail.Add(int.Parse(aiCount.AI_9));
        aiCountDetail.Add(int.Parse(aiCount.AI_10));

        // allcount is the AI total of this call, so the "allcount + 1 == count" checks in
        // waitStartGame can match the placements counted since count was last reset.
        allcount = 0;
        for (int i = 0; i < aiCountDetail.Count; i++)
        {
            allcount +=  aiCountDetail[i];
        }
        // Picks one id to be the VIP AI; that AI gets suit randomIndexVip % 4, so id 6 gets suit
        // 2.
        int randomIndexVip = new System.Random().Next(allcount);
        for (int j = 0; j < aiCountDetail.Count; j++)
        {
            for (int k = 0; k < aiCountDetail[j]; k++)
            {
                aiId++;
                GameEntity entity = ctx.game.CreateEntity();
                // The tier config matches the loop: j 0 uses AI_1 and j 9 uses AI_10.
                addAIComponent(entity, allcount, aiId, MyinfoData.getAIConfigure1("AI_" + (j + 1)));

                // Each pick turns a free position into the sprite's numeric id, which
                // CreatePlayers and its sprite lookups expect.
                int headIndex = getHeadId();
                int headID = int.Parse(TBSprits[headIndex].name);
                int captureIndex = getCaptureId();
                int captureID = int.Parse(captureSprite[captureIndex].name);
                int pathColorIndex = getPathColorId();
                int pathColorID = int.Parse(PathColorSprits[pathColorIndex].name);
                int pathIndex = getPathId();
                int pathID = int.Parse(pathIDSprits[pathIndex].name);

                if (aiId == randomIndexVip)
                {
                    CreatePlayers(entity, aiId, headID, captureID, pathColorID, MyinfoData.getNameConfigure(), true, randomIndexVip % 4, true, pathID);
                }
                else
                {
                    CreatePlayers(entity, aiId, headID, captureID, pathColorID, MyinfoData.getNameConfigure(), false, 0, true, pathID);
                }

                // Placement is synchronous: getPosition finds this entity by id in the key and
                // places it before the loop continues.
                getRandomPosition(aiId + "_X_start", aiId);
            }
        }
    }

    /// <summary>
    /// Marks an entity as AI and sets its behaviour numbers: its ordinal, the total AI count, and
    /// the tier config parsed with the invariant culture.
    /// </summary>
    void addAIComponent(GameEntity ai, int allCount, int currentNum, AIConfigure1 aiNewConfigure)
    {
        ai.isAI = true;
        ai.AddAICurrentTick(currentNum);
        ai.AddAITick(allCount);
        ai.AddAIAngleType(AIRandomAngleType.none);
        ai.AddAISignTarget(Vector2.zero);
        ai.AddAIAction(AIActionType.inHome);
        // waitTime is turned from seconds to frames and given twice; gotoPlayer must be "True" or
        // "False", as bool.Parse requires.
        ai.AddAINewConfig(float.Parse(aiNewConfigure.signCount, CultureInfo.InvariantCulture), float.Parse(aiNewConfigure.signAttackDistance, CultureInfo.InvariantCulture), float.Parse(aiNewConfigure.signMoveBack, CultureInfo.InvariantCulture), float.Parse(aiNewConfigure.captureDistance, CultureInfo.InvariantCulture),
             float.Parse(aiNewConfigure.captureEscapeDistance, CultureInfo.InvariantCulture), float.Parse(aiNewConfigure.captureMoveBack, CultureInfo.InvariantCulture), float.Parse(aiNewConfigure.moveMinDistance, CultureInfo.InvariantCulture),
             float.Parse(aiNewConfigure.moveMaxDistance, CultureInfo.InvariantCulture), float.Parse(aiNewConfigure.waitTime, CultureInfo.InvariantCulture) * FPSCtrl.FPS, float.Parse(aiNewConfigure.waitTime, CultureInfo.InvariantCulture) * FPSCtrl.FPS, bool.Parse(aiNewConfigure.gotoPlayer), float.Parse(aiNewConfigure.size, CultureInfo.InvariantCulture), float.Parse(aiNewConfigure.aiSignDistance, CultureInfo.InvariantCulture), float.Parse(aiNewConfigure.aiSignAngle, CultureInfo.InvariantCulture));
        ai.AddAITarget(Vector2.zero);
        ai.AddAIGoHomePoint(MapTools.instance.nullMap);
    }

    /// <summary>
    /// Handles placement keys. "&lt;id&gt;_..." with "died" removes that player, with "start"
    /// places a new one, and any other "&lt;id&gt;_..." respawns it; a key with no underscore but
    /// with "revive" revives the local player.
    /// </summary>
    void getPosition(string content, Map map)
    {
        if (content.Contains("_"))
        {
            int playerId;
            string[] tempArray = content.Split(new char[] { '_' });
            playerId = int.Parse(tempArray[0]);

            // The player is marked AIDied now and flagged for destruction four frames later by
            // waitSetAiDied.
            if (content.Contains("died"))
            {
                // 被击杀的Player
                foreach (GameEntity entity in players.GetEntities())
                {
                    if (entity.iD.id == playerId)
                    {
                        entity.ReplaceAIDied(true);
                        StartCoroutine("waitSetAiDied", entity);
                    }
                }
            }
            else if (content.Contains("start"))
            {
                // 需要重新生成位置的Player
                foreach (GameEntity entity in players.GetEntities())
                {
                    // Every "start" key places its player through setPlayerMap and sets it moving;
                    // in Battlegrounds each one is counted for waitStartGame.
                    if (playerId == entity.iD.id)
                    {
                        setPlayerMap(entity, map);
                        entity.ReplaceMove(true);

                        if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
                        {
                            count++;
                        }
                    }
                }
            }
            else
            {
                // Respawn: the player keeps its entity, moves to the new cell, gets fresh sign and
                // capture boundaries there, and its kill count goes back to 0.
                foreach (GameEntity entity in players.GetEntities())
                {
                    if (entity.iD.id == playerId)
                    {
                        if (entity.isAI)
                        {
                            entity.ReplacePosition(map.worldPosition);
                            ReseSign(entity, map);
                            ResetCapture(entity, true, map);
                            entity.ReplacePlayerLocation(map.mapPosition);
                            entity.isAIRebuild = false;
                            entity.ReplaceKillCount(0);
                            if (entity.isHeadTransform)
                            {
                                // A VIP AI draws a new suit from 0 to 3 on each respawn.
                                int newsign = new System.Random().Next(4);
                                entity.ReplaceVipSuitIndex(newsign);
                                ChangeAiVipSuit(entity, newsign);
                            }

                            // For AIs, NoHealth and Move are cleared three frames later by
                            // waitResetNoHealth; the local player gets them at once.
                            StartCoroutine("waitResetNoHealth", entity);
                        }
                        else
                        {
                            entity.ReplacePosition(map.worldPosition);
                            ReseSign(entity, map);
                            ResetCapture(entity, true, map);
                            entity.ReplacePlayerLocation(map.mapPosition);
                            entity.ReplaceNoHealth(false);
                            entity.ReplaceKillCount(0);
                            entity.ReplaceMove(true);
                            Debug.Log("isHeadTransform = " + entity.isHeadTransform);
                            if (curDemoType == VideoDemoType.Prop)
                            {
                                entity.isVideoDemo = true;
                                entity.isPropTimeUsed = true;
                                if (curPropIndex == 0)
                                {
                                    entity.ReplacePropType(PropType.SpeedUp);
                                }
                                else
                                {
                                    entity.ReplacePropType(PropType.Bigger);
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (content.Contains("revive"))
        {
            // Only the local player is moved; its captured cells stay as they were.
            foreach (GameEntity entity in players.GetEntities())
            {
                if (entity.iD.id == MyinfoData.ID)
                {
                    entity.ReplacePosition(map.worldPosition);
                    entity.ReplacePlayerLocation(map.mapPosition);
                    entity.ReplaceNoHealth(false);
                    entity.ReplaceMove(true);
                }
            }
        }
    }

    /// <summary>
    /// Three frames after an AI respawn, ends its no-health state and sets it moving.
    /// </summary>
    IEnumerator waitResetNoHealth(GameEntity ai)
    {
        yield return null;
        yield return null;
        yield return null;
        ai.ReplaceNoHealth(false);
        ai.ReplaceMove(true);
    }

    /// <summary>
    /// Four frames after AIDied is set, flags the entity for destruction.
    /// </summary>
    IEnumerator waitSetAiDied(GameEntity entity)
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        entity.isDestroy = true;
    }

    /// <summary>
    /// Runs when a player dies. It chooses between the revive prompt, the daily score guide and
    /// game over, then raises the chosen status after delay seconds; the incoming type is always
    /// replaced.
    /// </summary>
    void gameCtrlDelay(GameStatusType type, float delay, float holdSize, GameEntity item)
    {
        inReviving = true;
        // The dead player's trail is cleared at once; nullMap keeps its sign boundary unchanged.
        ReseSign(item, MapTools.instance.nullMap, true);

        // Share of the map held, in percent to two places: holdSize 250 with maxCount 5000 gives
        // 5.00.
        double curPercent = System.Math.Round((holdSize / MapSetting.maxCount) * 100, 2);
        // A revive prompt needs revives left and enough land held; every moving player is stopped
        // while it shows.
        if (canRevive && curPercent >= AdMgr.HoldSize)
        {
            foreach (var player in players.GetEntities())
            {
                if (player.move.value)
                {
                    player.ReplaceMove(false);
                }
            }

            type = GameStatusType.gotoReviveUI;
            curReviveTimes++;

            // curReviveTimes reaches 3 on the third prompt, so the fourth death in a round goes
            // straight to game over.
            if (curReviveTimes >= CAN_REVIVE_TIMES)
            {
                canRevive = false;
            }
        }
        else
        {
            // No revive: the player's captured cells are released and its held count set to 0.
            ResetCapture(item, false, MapTools.instance.nullMap); //清除
            item.ReplaceHoldSize(0);

            int scoreStatus = PlayerPrefs.GetInt("scorestatu", 0);
            string lastScoreDay = PlayerPrefs.GetString("lastscoretime", string.Empty);
            int secondsSinceStart = ToolsUtil.GetSecondsByCurrentTime() - runTimeSec;

            if (lastScoreDay == string.Empty)
            {
                lastScoreDay = System.DateTime.Today.ToString();
                PlayerPrefs.SetString("lastscoretime", lastScoreDay);
            }

            // The score guide shows at most once per day: only while scorestatu is 0, when the
            // stored day text differs from today's, and after 300 seconds of running; today's text
            // is then stored.
            if (scoreStatus == 0 && lastScoreDay != System.DateTime.Today.ToString() && secondsSinceStart >= 300)
            {
                type = GameStatusType.gotoScoreGuide;
                lastScoreDay = System.DateTime.Today.ToString();
                PlayerPrefs.SetString("lastscoretime", lastScoreDay);
            }
            else
            {
                type = GameStatusType.gotoGameOverUI;
            }
        }

        // Started unnamed, so StopAllCoroutines is the only way to cancel it.
        StartCoroutine(gameCtrlDelayRotine(type, delay));
    }

    IEnumerator gameCtrlDelayRotine(GameStatusType type, float delay)
    {
        yield return new WaitForSeconds(delay);
        GameEvent.evtGameCtrl.Invoke(type);
    }

    /// <summary>
    /// Central handler for status events; the status is stored only at the end, so during each
    /// branch CurrentGameStatuType still holds the previous one.
    /// </summary>
    void GameCtrlEventListener(GameStatusType type)
    {
        // The survival timer is stopped for any status and started again below only by the playing
        // statuses.
        if (timeCT != null)
        {
            StopCoroutine(timeCT);
            timeCT = null;
        }

        if (type == GameStatusType.startGame)
        {
            GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "Play_Game", GlobalPersistanceData.Instance.CurrentGameModel.Value.ToString());
            canRevive = true;
            curReviveTimes = 0;
            // A new round: revive allowance reset, and both the round and life timers start now.
            gameTime = Time.realtimeSinceStartup;
            singleRoundTime = ToolsUtil.GetSecondsByCurrentTime();

            // The FirstPlay event is sent once per install, guarded by the IsFirstTime key.
            if (!PlayerPrefs.HasKey("IsFirstTime"))
            {
                PlayerPrefs.SetString("IsFirstTime", "true");
                GA_Ctrl.GA_EVENT("GamePlay", "EnterGame", "FirstPlay");
            }
            if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
            {
                // In Battlegrounds this stops any other coroutine on this object, including
                // pending respawn or delay routines; the survival timer starts after it.
                StopAllCoroutines();
            }
            timeCT = StartCoroutine(PlayingTimeRotine());
            StartCoroutine("waitStartGame", type);

            // Each startGame adds another subscription; it marks every prop entity for destruction
            // when the model is or becomes Endless or Battlegrounds.
            GlobalPersistanceData.Instance.CurrentGameModel.Subscribe(value =>
            {
                switch (value)
                {
                    case GameModel.None:
                        break;
                    case GameModel.Endless:
                        foreach (var e in propsGroup.GetEntities())
                        {
                            e.isDestroy = true;
                        }
                        break;
                    case GameModel.Battlegrounds:
                        foreach (var e in propsGroup.GetEntities())
                        {
                            e.isDestroy = true;
                        }
                        break;
                    case GameModel.Props:
                        break;
                }
            });


        }
        else if (type == GameStatusType.gotoMainUI)
        {
            // The local player's entity is destroyed; in Battlegrounds waitStartGame then clears
            // the map and fills it with AIs again.
            singleRoundTime = 0;
            foreach (GameEntity entity in players.GetEntities())
            {
                if (entity.iD.id == MyinfoData.ID)
                {
                    entity.isDestroy = true;
                }
            }
            StartCoroutine("waitStartGame", type);
        }
        else if (type == GameStatusType.gotoReviveUI)
        {
            // The life that just ended is reported as survival seconds, and the timer is cleared
            // until reviveToGame starts a new life.
            int intervalTime = ToolsUtil.GetSecondsByCurrentTime() - singleRoundTime;
            GameEvent.evtTaskCtrl.Invoke(TaskType.survivalseconds, intervalTime);
            GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "SurviveTime", intervalTime.ToString());
            singleRoundTime = 0;
        }
        else if (type == GameStatusType.reviveToGame)
        {
            // A revive starts a new timed life and a new survival timer.
            GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "Play_Game", GlobalPersistanceData.Instance.CurrentGameModel.Value.ToString());
            singleRoundTime = ToolsUtil.GetSecondsByCurrentTime();
            timeCT = StartCoroutine(PlayingTimeRotine());
            foreach (GameEntity entity in players.GetEntities())
            {
                if (entity.iD.id == MyinfoData.ID)
                {
                    // The revive cell is chosen from the player's capture boundary, so the player
                    // comes back on land it still owns.
                    Map map = getRevivePoint((int)entity.captureBoundary.minX.x, (int)entity.captureBoundary.maxX.x
                        , (int)entity.captureBoundary.minY.y, (int)entity.captureBoundary.maxY.y);
                    GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "coordinate", map.mapPosition.ToString());
                    // The event is handled at once by the revive branch of getPosition, so the
                    // player is placed before the loop goes on.
                    GameEvent.evtGetRandomPositionSuccess.Invoke(MyinfoData.ID + "revive", map);
                    UpdateReviveTaskInfo();
                }
                else if (!entity.noHealth.noHealth)
                {
                    // Other living players stopped by the revive prompt start moving again.
                    if (!entity.move.value)
                    {
                        entity.ReplaceMove(true);

                    }
                }
            }

            inReviving = false;
        }
        else if (type == GameStatusType.reStartGame)
        {
            GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "Play_Game", GlobalPersistanceData.Instance.CurrentGameModel.Value.ToString());
            canRevive = true;
            curReviveTimes = 0;
            gameTime = Time.realtimeSinceStartup;
            singleRoundTime = ToolsUtil.GetSecondsByCurrentTime();

            if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
            {
                StopAllCoroutines();
            }
            timeCT = StartCoroutine(PlayingTimeRotine());
            StartCoroutine("waitStartGame", type);
        }
        else if (type == GameStatusType.gotoGameOverUI)
        {
            // Survival is reported only if a life was being timed.
            if (singleRoundTime > 0)
            {
                int intervalTime = ToolsUtil.GetSecondsByCurrentTime() - singleRoundTime;

                GameEvent.evtTaskCtrl.Invoke(TaskType.survivalseconds, intervalTime);
                GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "SurviveTime", intervalTime.ToString());
            }
            singleRoundTime = 0;

            foreach (GameEntity entity in players.GetEntities())
            {
                if (entity.iD.id == MyinfoData.ID)
                {
                    // The local player's captured cells are released for the next round.
                    ResetCapture(entity, false, MapTools.instance.nullMap);
                }
                if (!entity.noHealth.noHealth)
                {
                    if (!entity.move.value)
                    {
                        entity.ReplaceMove(true);
                    }
                }
            }

            if (inReviving)
            {
                inReviving = false;
            }

            // Round length in seconds: 135.7 becomes _time 135, sent as minute bucket "2" with
            // value "135".
            gameTime = Time.realtimeSinceStartup - gameTime;
            _time = (int)gameTime;
            GA_Ctrl.GA_EVENT("EndlessLevelTime", _time / 60 + string.Empty, _time + string.Empty);
            GA_Ctrl.GA_EVENT("FirstGamePlayNumber", _time.ToString(), true);
        }
        else if (type == GameStatusType.firstGotoMainUI)
        {
            // Sent by initRotine when setup ends; fills the scene with AIs and leaves no life
            // timed.
            initAI();
            singleRoundTime = 0;
        }
        else
        {
            singleRoundTime = 0;
        }
        // Stored last for every status, including those only handled by the final else.
        GlobalPersistanceData.SetCurrentGameStatuType(type);
    }

    /// <summary>
    /// Draws random cells in the given range until it finds a capture cell owned by the local
    /// player, so that player must still own one inside the range. Random.Range with ints never
    /// returns the upper bound, so the maxX column and maxY row are never drawn.
    /// </summary>
    Map getRevivePoint(int minX, int maxX, int minY, int maxY)
    {
        // These parameters and this local _map hide the static fields of the same names, which
        // stay untouched.
        Map _map = MapTools.instance.nullMap;
        do
        {
            int x = UnityEngine.Random.Range(minX, maxX);
            int y = UnityEngine.Random.Range(minY, maxY);

            _map = MapTools.instance.getMapes(x, y);
        }
        while (_map.mapType != MapType.capture || _map.captureID != MyinfoData.ID);

        return _map;
    }

    /// <summary>
    /// Builds or clears the round for startGame, reStartGame and gotoMainUI. In Battlegrounds it
    /// waits until every AI and the local player have been placed before adding or resetting the
    /// gas.
    /// </summary>
    IEnumerator waitStartGame(GameStatusType type)
    {
        if (type == GameStatusType.startGame)
        {
            count = 0;
            // With a VIP suit chosen, the local player starts with that suit index; otherwise it
            // gets the plain look.
            VipTaskInfo vtask = GetCurSelTaskVipInfo();
            if (vtask.isVip)
            {
                int vipindex = vtask.vipid;
                CreatePlayers(ctx.game.CreateEntity(), MyinfoData.ID, GlobalPersistanceData.Instance.CurrentHeadID.Value, GlobalPersistanceData.Instance.CurrentAreaID.Value,
                     GlobalPersistanceData.Instance.CurrentPathColor.Value, new UserInfo(GlobalPersistanceData.Instance.MyName.Value), true, vipindex, false,
                     GlobalPersistanceData.Instance.CurrentPathID.Value);
            }
            else
            {
                CreatePlayers(ctx.game.CreateEntity(), MyinfoData.ID, GlobalPersistanceData.Instance.CurrentHeadID.Value, GlobalPersistanceData.Instance.CurrentAreaID.Value,
                     GlobalPersistanceData.Instance.CurrentPathColor.Value, new UserInfo(GlobalPersistanceData.Instance.MyName.Value), false, 0, false,
                     GlobalPersistanceData.Instance.CurrentPathID.Value);
            }

            // getPosition parses 101 from this key and places the player whose iD is 101;
            // getRandomPosition does not use its id argument.
            this.getRandomPosition("101_X" + "_start", MyinfoData.ID);

            if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
            {
                battleStatus = false;
                // Battlegrounds removes every player other than the local one, clearing their
                // trails and land first so no cells keep a removed owner.
                foreach (var player in players.GetEntities())
                {
                    if (player.iD.id != MyinfoData.ID)
                    {
                        // Written straight to the component with no Replace call, so Entitas
                        // raises no change event for it.
                        player.move.value = false;
                        ReseSign(player, MapTools.instance.nullMap, true);
                        ResetCapture(player, false, MapTools.instance.nullMap);
                        player.isDestroy = true;
                    }
                }

                // Three frames let the flagged entities be destroyed before initAI makes new ones.
                yield return null;
                yield return null;
                yield return null;

                initAI();

                yield return null;
                bool isbreak = false;

                // Polls every two frames until count equals allcount + 1 and the local player is
                // moving; with 9 AIs it waits for count 10.
                while (true)
                {
                    if (allcount + 1 == count)
                    {
                        foreach (GameEntity Player in players.GetEntities())
                        {

                            if (Player.iD.id == MyinfoData.ID)
                            {
                                if (Player.move.value)
                                {
                                    isbreak = true;
                                }
                            }


                        }
                        if (isbreak)
                        {
                            break;
                        }
                    }
                    yield return null;
                    yield return null;
                }
                // The gas and the ready flags are set only after every player is on the map.
                CreateGasEntity();
                ready = true;
                battleStatus = true;
            }

        }
        else if (type == GameStatusType.reStartGame)
        {
            // count starts from zero for this restart's placements.
            count = 0;
            AdMgr.Instance.ShowBanner();
            if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
            {
                battleStatus = false;
                ready = false;
                // The map is reset before all players, the local one included, are cleared and
                // made again.
                MapTools.instance.reSetMap();
                yield return null;
                yield return null;
                yield return null;
                yield return null;
                yield return null;
                foreach (var player in players.GetEntities())
                {
                    player.move.value = false;
                    ReseSign(player, MapTools.instance.nullMap, true);
                    ResetCapture(player, false, MapTools.instance.nullMap);
                    player.isDestroy = true;
                }
                yield return null;
                yield return null;
                yield return null;
                Debug.LogError("over restart game");
                // The local player is made again with the plain look here, whatever suit is
                // selected, unlike in startGame.
                CreatePlayers(ctx.game.CreateEntity(), MyinfoData.ID, GlobalPersistanceData.Instance.CurrentHeadID.Value, GlobalPersistanceData.Instance.CurrentAreaID.Value,
                     GlobalPersistanceData.Instance.CurrentPathColor.Value, new UserInfo(GlobalPersistanceData.Instance.MyName.Value), false, 0, false,
                    GlobalPersistanceData.Instance.CurrentPathID.Value);
                this.getRandomPosition("101_X" + "_start", MyinfoData.ID);
                initAI();

                yield return null;
                bool isbreak = false;

                while (true)
                {
                    if (allcount + 1 == count)
                    {
                        Debug.LogError("allCount " + allcount + "  count " + count);
                        foreach (GameEntity Player in players.GetEntities())
                        {

                            if (Player.iD.id == MyinfoData.ID)
                            {
                                if (Player.move.value)
                                {
                                    isbreak = true;
                                }
                            }


                        }
                        if (isbreak)
                        {
                            break;
                        }
                    }
                    yield return null;
                    yield return null;

                }



                // Existing gas entities are reset in place with ReGasEntity rather than created
                // again.
                foreach (var gasEntity in gasGroup.GetEntities())
                {
                    Debug.LogError("reset------");
                    ReGasEntity(gasEntity);
                }


                ready = true;
                battleStatus = true;



            }
            else
            {
                // Outside Battlegrounds only the local player respawns; the "_x" key reaches the
                // respawn branch of getPosition.
                foreach (GameEntity entity in players.GetEntities())
                {
                    if (entity.iD.id == MyinfoData.ID)
                    {
                        getRandomPosition(entity.iD.id + "_x", entity.iD.id);
                    }
                }
            }
        }
        else if (type == GameStatusType.gotoMainUI)
        {
            // In Battlegrounds, going to the main UI resets the map, destroys gas and every
            // player, and fills the map with AIs again.
            if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
            {
                MapTools.instance.reSetMap();
                yield return null;
                yield return null;
                yield return null;
                yield return null;
                foreach (var gasEntity in gasGroup.GetEntities())
                {
                    gasEntity.Destroy();
                }
                foreach (var player in players.GetEntities())
                {
                    player.move.value = false;
                    ReseSign(player, MapTools.instance.nullMap, true);
                    ResetCapture(player, false, MapTools.instance.nullMap);
                    player.isDestroy = true;
                }
                yield return null;
                yield return null;
                yield return null;

                initAI();
            }
        }

    }

    /// <summary>
    /// Moves the local player to a new random cell: fresh sign and capture boundaries there, held
    /// count 7, a heading toward the center by quadrant as in setPlayerMap, and base speed; kills
    /// are cleared only on reStartGame.
    /// </summary>
    private void RebuildMy(GameEntity myPlayer, GameStatusType type)
    {
        Map map = MapTools.instance.getRandomPosition(false, true);
        ReseSign(myPlayer, map);
        ResetCapture(myPlayer, true, map);
        myPlayer.ReplaceHoldSize(7);

        if (map.mapPosition.x >= MapTools.instance.mapCenter.x && map.mapPosition.y >= MapTools.instance.mapCenter.y)
        {
            myPlayer.ReplaceNextDirection((Vector3.left + Vector3.down).normalized);
            myPlayer.ReplaceDirection(myPlayer.nextDirection.nextDirc);
        }
        else if (map.mapPosition.x >= MapTools.instance.mapCenter.x && map.mapPosition.y < MapTools.instance.mapCenter.y)
        {
            myPlayer.ReplaceNextDirection((Vector3.left + Vector3.up).normalized);
            myPlayer.ReplaceDirection(myPlayer.nextDirection.nextDirc);
        }
        else if (map.mapPosition.x < MapTools.instance.mapCenter.x && map.mapPosition.y >= MapTools.instance.mapCenter.y)
        {
            myPlayer.ReplaceNextDirection((Vector3.right + Vector3.down).normalized);
            myPlayer.ReplaceDirection(myPlayer.nextDirection.nextDirc);
        }
        else if (map.mapPosition.x < MapTools.instance.mapCenter.x && map.mapPosition.y < MapTools.instance.mapCenter.y)
        {
            myPlayer.ReplaceNextDirection((Vector3.right + Vector3.up).normalized);
            myPlayer.ReplaceDirection(myPlayer.nextDirection.nextDirc);
        }
        else
        {
            myPlayer.ReplaceNextDirection(Vector2.up);
            myPlayer.ReplaceDirection(myPlayer.nextDirection.nextDirc);
        }
        myPlayer.ReplacePosition(map.worldPosition);
        myPlayer.ReplaceSpeed(float.Parse(MyinfoData.getPlayerPropertyConfigure(1).moveSpeed, CultureInfo.InvariantCulture) * MapSetting.hexagonLength);

        myPlayer.ReplacePlayerLocation(map.mapPosition);
        if (type == GameStatusType.reStartGame)
        {
            myPlayer.ReplaceKillCount(0);
        }
        myPlayer.ReplaceNoHealth(false);

    }

    /// <summary>
    /// With nohealth, scans the sign boundary plus 4 cells on each side and removes the player's
    /// trail. It then collapses the sign boundary to _map, unless _map has nullMap's type.
    /// </summary>
    public static void ReseSign(GameEntity player, Map _map, bool nohealth = false)
    {
        if (nohealth)
        {
            // The margin of 4 catches cells just outside the recorded box: minX.x 10 and maxX.x 14
            // scan columns 6 to 18.
            for (int i = (int)player.signBoundary.minX.x - 4; i <= player.signBoundary.maxX.x + 4f; i++)
            {
                for (int j = (int)player.signBoundary.minY.y - 4; j <= player.signBoundary.maxY.y + 4f; j++)
                {
                    if (i < 0 || j < 0 || i >= MapTools.instance.maxX || j >= MapTools.instance.maxY)
                        continue;

                    Map map = MapTools.instance.getMapes(i, j);
                    if (map.mapType == MapType.sign && map.signID == player.iD.id)
                    {
                        map.mapType = MapType.baseMap;
                        map.signID = 0;
                        map.targetSignScale = 0;
                        map.signScale = 0;
                        MapTools.instance.setMapsStatus(i, j, map);
                    }
                    else if (map.mapType == MapType.signPath && map.signID == player.iD.id)
                    {
                        map.mapType = MapType.capture;
                        map.signID = 0;
                        map.targetSignScale = 0;
                        map.signScale = 0;
                        MapTools.instance.setMapsStatus(i, j, map);
                    }
                }
            }
        }

        // The boundary fields are written in place, with no Replace call.
        if (player.hasSignBoundary && _map.mapType != MapTools.instance.nullMap.mapType)
        {
            player.signBoundary.minX = _map.mapPosition;
            player.signBoundary.maxX = _map.mapPosition;
            player.signBoundary.minY = _map.mapPosition;
            player.signBoundary.maxY = _map.mapPosition;
        }
    }
    /// <summary>
    /// Without a map, releases every capture cell the player owns within its boundary plus 4 and
    /// empties the boundary; with a map, gives the player new starting cells there.
    /// </summary>
    public static void ResetCapture(GameEntity player, bool hasMap, Map newMap)
    {
        if (!hasMap)
        {
            // Copies the camera boundary; with several camera entities the last one read wins.
            for (int k = 0; k < cameraGroup.GetEntities().Length; k++)
            {
                minX = (int)cameraGroup.GetEntities()[k].cameraBoundary.minX.x;
                maxX = (int)cameraGroup.GetEntities()[k].cameraBoundary.maxX.x;
                minY = (int)cameraGroup.GetEntities()[k].cameraBoundary.minY.y;
                maxY = (int)cameraGroup.GetEntities()[k].cameraBoundary.maxY.y;
            }
            for (int i = (int)player.captureBoundary.minX.x - 4; i <= player.captureBoundary.maxX.x + 4f; i++)
            {
                for (int j = (int)player.captureBoundary.minY.y - 4; j <= player.captureBoundary.maxY.y + 4f; j++)
                {
                    if (i < 0 || i >= MapTools.instance.maxX || j < 0 || j >= MapTools.instance.maxY)
                    {
                        Debug.LogError("i " + i + "  j  " + j + "    " + player.iD.id);
                        continue;
                    }
                    _map = MapTools.instance.getMapes(i, j);
                    if (_map.mapType == MapType.capture && _map.captureID == player.iD.id)
                    {
                        _map.mapType = MapType.baseMap;
                        _map.captureID = 0;
                        // Inside the camera view only the target scale goes to 0 and lastCaptureID
                        // keeps the owner, so the current captureScale remains; outside, scale and
                        // owner are cleared at once.
                        if (_map.mapPosition.x >= minX && _map.mapPosition.x <= maxX &&
                        _map.mapPosition.y >= minY && _map.mapPosition.y <= maxY)
                        {
                            _map.targetCaptureScale = 0;
                            _map.lastCaptureID = player.iD.id;
                        }
                        else
                        {
                            _map.targetCaptureScale = 0;
                            _map.captureScale = 0;
                            _map.lastCaptureID = 0;
                        }
                        MapTools.instance.setMapsStatus(i, j, _map);
                    }
                    else if (_map.mapType == MapType.signPath && _map.captureID == player.iD.id)
                    {
                        _map.mapType = MapType.sign;
                        _map.captureID = 0;
                        _map.targetCaptureScale = 0;
                        _map.captureScale = 0;
                        _map.lastCaptureID = 0;
                        MapTools.instance.setMapsStatus(i, j, _map);
                    }
                }
            }
            // The empty range from leftPoint and the other static points, written in place with no
            // Replace call.
            player.captureBoundary.minX = leftPoint;
            player.captureBoundary.maxX = rightPoint;
            player.captureBoundary.minY = downPoint;
            player.captureBoundary.maxY = upPoint;
        }
        else
        {
            setBornCapture(player, newMap.mapPosition);
        }
    }

    /// <summary>
    /// Claims 7 cells around v: the cell itself, the ones above and below, and four side cells
    /// whose rows depend on column parity. Both boundaries start at v and grow to the outermost
    /// claimed cells.
    /// </summary>
    public static void setBornCapture(GameEntity player, Vector2 v, bool isAI = false)
    {
        if (!player.hasCaptureBoundary)
        {
            player.AddCaptureBoundary(v, v, v, v);
        }
        else
        {
            player.ReplaceCaptureBoundary(v, v, v, v);
        }

        if (!player.hasSignBoundary)
        {
            player.AddSignBoundary(v, v, v, v);
        }
        else
        {
            player.ReplaceSignBoundary(v, v, v, v);
        }

        if (player.hasHoldSize)
            player.ReplaceHoldSize(7);

        x = (int)v.x;
        y = (int)v.y;

        // The first write passes coordinates; the second uses the overload that takes only the
        // cell.
        Map ma = MapTools.instance.getMapes(x, y);
        ma.mapType = MapType.capture;
        ma.captureID = player.iD.id;
        ma.targetCaptureScale = 1f;
        MapTools.instance.setMapsStatus(x, y, ma);
        ma = MapTools.instance.getMapes(x, y + 1);
        ma.mapType = MapType.capture;
        ma.captureID = player.iD.id;
        ma.targetCaptureScale = 1f;
        MapTools.instance.setMapsStatus(ma);
        if (ma.mapPosition.y >= player.captureBoundary.maxY.y)
        {
            player.captureBoundary.maxY = ma.mapPosition;
        }
        ma = MapTools.instance.getMapes(x, y - 1);
        ma.mapType = MapType.capture;
        ma.captureID = player.iD.id;
        ma.targetCaptureScale = 1f;
        MapTools.instance.setMapsStatus(x, y - 1, ma);
        if (ma.mapPosition.y <= player.captureBoundary.minY.y)
        {
            player.captureBoundary.minY = ma.mapPosition;
        }
        // Odd columns take side cells in rows y and y+1, even columns rows y and y-1. For x 5, y
        // 10 the claimed cells are (5,10), (5,11), (5,9), (6,11), (4,11), (6,10) and (4,10),
        // ending with maxX at (6,10) and minX at (4,10).
        if (x % 2 == 1)
        {
            ma = MapTools.instance.getMapes(x + 1, y + 1);
            ma.mapType = MapType.capture;
            ma.captureID = player.iD.id;
            ma.targetCaptureScale = 1f;
            MapTools.instance.setMapsStatus(x + 1, y + 1, ma);
            if (ma.mapPosition.x >= player.captureBoundary.maxX.x)
            {
                player.captureBoundary.maxX = ma.mapPosition;
            }
            ma = MapTools.instance.getMapes(x - 1, y + 1);
            ma.mapType = MapType.capture;
            ma.captureID = player.iD.id;
            ma.targetCaptureScale = 1f;
            MapTools.instance.setMapsStatus(x - 1, y + 1, ma);
            if (ma.mapPosition.x <= player.captureBoundary.minX.x)
            {
                player.captureBoundary.minX = ma.mapPosition;
            }
            ma = MapTools.instance.getMapes(x + 1, y);
            ma.mapType = MapType.capture;
            ma.captureID = player.iD.id;
            ma.targetCaptureScale = 1f;
            MapTools.instance.setMapsStatus(x + 1, y, ma);
            if (ma.mapPosition.x >= player.captureBoundary.maxX.x)
            {
                player.captureBoundary.maxX = ma.mapPosition;
            }
            ma = MapTools.instance.getMapes(x - 1, y);
            ma.mapType = MapType.capture;
            ma.captureID = player.iD.id;
            ma.targetCaptureScale = 1f;
            MapTools.instance.setMapsStatus(x - 1, y, ma);
            if (ma.mapPosition.x <= player.captureBoundary.minX.x)
            {
                player.captureBoundary.minX = ma.mapPosition;
            }
        }
        else
        {
            ma = MapTools.instance.getMapes(x + 1, y);
            ma.mapType = MapType.capture;
            ma.captureID = player.iD.id;
            ma.targetCaptureScale = 1f;
            MapTools.instance.setMapsStatus(x + 1, y, ma);
            if (ma.mapPosition.x >= player.captureBoundary.maxX.x)
            {
                player.captureBoundary.maxX = ma.mapPosition;
            }
            ma = MapTools.instance.getMapes(x - 1, y);
            ma.mapType = MapType.capture;
            ma.captureID = player.iD.id;
            ma.targetCaptureScale = 1f;
            MapTools.instance.setMapsStatus(x - 1, y, ma);
            if (ma.mapPosition.x <= player.captureBoundary.minX.x)
            {
                player.captureBoundary.minX = ma.mapPosition;
            }
            ma = MapTools.instance.getMapes(x + 1, y - 1);
            ma.mapType = MapType.capture;
            ma.captureID = player.iD.id;
            ma.targetCaptureScale = 1f;
            MapTools.instance.setMapsStatus(x + 1, y - 1, ma);
            if (ma.mapPosition.x >= player.captureBoundary.maxX.x)
            {
                player.captureBoundary.maxX = ma.mapPosition;
            }
            ma = MapTools.instance.getMapes(x - 1, y - 1);
            ma.mapType = MapType.capture;
            ma.captureID = player.iD.id;
            ma.targetCaptureScale = 1f;
            MapTools.instance.setMapsStatus(x - 1, y - 1, ma);
            if (ma.mapPosition.x <= player.captureBoundary.minX.x)
            {
                player.captureBoundary.minX = ma.mapPosition;
            }
        }
    }

    /// <summary>
    /// Draws random cells until one passes inWall and IsAvaliablePosition, then raises the
    /// placement event at once with content as the key. The required distance shrinks as failures
    /// add up.
    /// </summary>
    public void getRandomPosition(string content, int id)
    {
        int spawnMinDis = 8;
        int maxCreateTimes = 50;
        Map map = MapTools.instance.nullMap;
        int times = 0;
        int reSpawnDis = spawnMinDis;

        while (map.mapType == MapTools.instance.nullMap.mapType)
        {
            // The exclusive int upper bound means x runs from 0 to maxX - 2, and likewise for y.
            int x = UnityEngine.Random.Range(0, MapTools.instance.maxX - 1);
            int y = UnityEngine.Random.Range(0, MapTools.instance.maxY - 1);

            map = MapTools.instance.getMapes(x, y);
            // Integer division lowers the distance by one per 50 failures: after 120 failures it
            // is 8 - 2 = 6, and after 400 it would be 0 but is held at 1.
            reSpawnDis = spawnMinDis - times / maxCreateTimes;
            if (reSpawnDis < 1)
                reSpawnDis = 1;
            if (MapTools.instance.inWall(map, 1f) && MapTools.instance.IsAvaliablePosition(map, reSpawnDis))
            {
            }
            else
            {
                map = MapTools.instance.nullMap;
                times++;
            }
        }

        GameEvent.evtGetRandomPositionSuccess.Invoke(content, map);
    }

    #region 新版皮肤系统
    /// <summary>
    /// Wraps index over the suit's frame count: with 6 frames, index 8 gives frame 2. suit must be
    /// 0–8.
    /// </summary>
    public Sprite GetNextHeadTransform(int suit, int index)
    {
        int tempindex = index % headTransformSpritsSet[suit].Count;
        return headTransformSpritsSet[suit][tempindex];
    }
    #region 任务系统交互
    /// <summary>
    /// Keeps a lifetime revive count in PlayerPrefs and sends the new total to the task system.
    /// </summary>
    public void UpdateReviveTaskInfo()
    {
        int revivetimes = PlayerPrefs.GetInt("AllReviveTimes", 0);
        revivetimes++;
        PlayerPrefs.SetInt("AllReviveTimes", revivetimes);
        Debug.LogError("reviveTimes = " + revivetimes);
        GameEvent.evtTaskCtrl.Invoke(TaskType.revivetime, revivetimes);
    }

    /// <summary>
    /// Works out whether the selected suit is a VIP suit and its suit index; with no selection
    /// (index below 0) it returns not VIP with index 0.
    /// </summary>
    public VipTaskInfo GetCurSelTaskVipInfo()
    {
        bool isvip = false;
        int vipid = 0;
        int curselIndex = GlobalPersistanceData.Instance.CurSelSuit.Value;
        if (curselIndex >= 0)
        {
            // Unlock ids 1–24 are task suits, read from the task table at id - 1; a dynamicid
            // above 0 gives suit index dynamicid - 1, so 2 gives 1.
            int cursid = GlobalPersistanceData.Instance.UnlockTaskList[curselIndex];
            if (cursid <= 24)
            {
                int tempvipid = int.Parse(MyinfoData.gameData._TaskSuitConfigure[cursid - 1].dynamicid);
                if (tempvipid > 0)
                {
                    isvip = true;
                    vipid = tempvipid - 1;
                }
            }
            else
            {
                // Higher ids are video suits at id - 25, so id 26 reads entry 1; a dynamic skin
                // suit gives suit index head + 3, which is 4 or more once head is at least 1, so
                // CreatePlayers keeps the area sprite.
                VideoSuitConfigure VideoSuitInfo = MyinfoData.gameData._VideoSuitConfigure[cursid - 24 - 1];
                int suitid = int.Parse(VideoSuitInfo.suitid);
                SkinSuitConfigure SkinSuitInfo = MyinfoData.gameData._SkinSuitConfigure[suitid - 1];
                if (SkinSuitInfo.isdynamic != "0")
                {
                    isvip = true;
                    vipid = int.Parse(SkinSuitInfo.head) + 3;
                }
            }
        }
        return new VipTaskInfo(isvip, vipid);
    }
    #endregion
    #endregion
}
