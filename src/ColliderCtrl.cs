/*
 * Mirrors one game entity onto its scene object and runs that player's territory capture. Awake
 * subscribes to group events for home status, health, position and rank, and OnDestroy removes the
 * same handlers. Start builds the name label, rank badge, trail colour and particle trail. Update
 * steers the direction toward nextDirection. When lineUpdate sees the player back home it sets
 * run, and updateRotine then calls setWillCapture and capture to flood-fill the region the trail
 * enclosed. Players who lost tiles to it get their PlayerOccupation replaced afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using System;
using System.Linq;
using System.Globalization;

public class ColliderCtrl : MonoBehaviour
{
    public LayerType layerType;
    /// <summary>
    /// Ids of other players who lost tiles in the current capture, without duplicates; it is
    /// cleared at the start of setWillCapture and read by updateRotine.
    /// </summary>
    private List<int> occupationList = new List<int>();
    public TrailRenderer line;                                
    public Renderer mRenderer;
    private Vector3 vec = Vector3.zero;
    public Renderer parRenderer;                             
    public ParticleSystem ps;                           
    public GameObject NameGameObject;                        
    public GameObject RankGo;                               
    /// <summary>
    /// Trail colours picked in initTrailLine from the last two digits of the path colour id.
    /// </summary>
    public Color[] colors;                               
    private Color pathColor;                                 
    private Vector3 position;                                
    private TextMesh nameText;                               
    private Vector3 direction = Vector3.zero;                
    private Rigidbody rigidBody;                             
    private SpriteRenderer sr;                               
    public List<Sprite> rankIconList;                       
    /// <summary>
    /// Entity id of this object, copied in Start; the rank and capture handlers compare incoming
    /// entities against it.
    /// </summary>
    public int id;                                           
    private Contexts ctx;
    private IGroup<GameEntity> players;                             // 处于游戏里的玩家

    private bool isAi = false;

    private Vector3 upPosition = Vector3.up * 0.65f + Vector3.back * 0.5f;  // 名字的偏移量
    private float MinRotaRadius = 10f;                                      // 最小旋转半径

    private void Awake()
    {
        // Contexts.sharedInstance outlives this object, which is why OnDestroy must remove every
        // handler added here.
        ctx = Contexts.sharedInstance;
        // 线条的启动
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerInHome)).OnEntityUpdated += lineUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth)).OnEntityUpdated += HealthUpdate;
        // 移动和死亡

        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Position)).OnEntityUpdated += moveUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank, GameMatcher.ID)).OnEntityUpdated += RankUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank, GameMatcher.ID)).OnEntityAdded += RankAdd;

        // All players; setMyCapture uses it to find who owned a taken tile, and updateRotine uses
        // it to notify them.
        players = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));


        rigidBody = transform.GetComponent<Rigidbody>();

        // Parsed with InvariantCulture so a value like "10.5" reads the same on any device locale;
        // it replaces the default of 10 and sets how many radians per second the heading may turn.
        MinRotaRadius = float.Parse(MyinfoData.getMinRotaRadiusConfigure().MinRadius, CultureInfo.InvariantCulture);
        // The coroutine polls every frame and does work only while run is true.
        StartCoroutine(updateRotine());
    }
    /// <summary>
    /// Fires when an entity first enters the Player+Rank+ID group; it relies on sr, which AddRank
    /// sets during Start.
    /// </summary>
    private void RankAdd(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
        if (entity.iD.id == id)
        {
            // Ranks above 3 hide the badge; ranks of 3 or better show it again.
            if (entity.rank.rank > 3)
            {
                RankGo.SetActive(false);
            }
            else
            {
                sr.sprite = GetRankIcon(entity.rank.rank);
                RankGo.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same badge logic as RankAdd, for later rank changes of an entity already in the group.
    /// </summary>
    private void RankUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == id)
        {
            if (entity.rank.rank > 3)
            {
                RankGo.SetActive(false);
            }
            else
            {
                sr.sprite = GetRankIcon(entity.rank.rank);
                RankGo.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Cached in Start; Update and the group handlers read it.
    /// </summary>
    GameEntity ownEntity;
    // Use this for initialization
    void Start()
    {
        ownEntity = gameObject.GetEntity();
        id = gameObject.GetEntity().iD.id;
        // AddName and AddRank need the entity id, so they must run after id is set on the line
        // above.
        AddName();
        AddRank();

        // Passes the entity's path colour id, which initTrailLine reduces to a colour index.
        initTrailLine(gameObject.GetEntity().pathColor.id);

        initPar();
        if (gameObject.GetEntity().isAI)
        {
            isAi = true;
        }

        // A 100 by 100 grid allocated once for this object.
        mapStatus = new int[100, 100];
    }

    // Update is called once per frame
    void Update()
    {
        // The name label and rank badge are separate scene objects rather than children, so they
        // are moved here each frame.
        if (NameGameObject != null)
        {
            NameGameObject.transform.position = transform.position + upPosition;
        }
        if (RankGo != null)
        {
            RankGo.transform.position = transform.position;
        }
        // Turns only while the current heading differs from the requested one. For example, with
        // MinRotaRadius 10 and a 0.016 s frame, the heading turns at most 0.16 rad a frame. The
        // magnitude delta of 0 keeps the vector length, and it is normalized before being written
        // back.
        if (ownEntity.direction.dirc != ownEntity.nextDirection.nextDirc)
        {
            // 线性插值转
            direction = Vector3.RotateTowards(ownEntity.direction.dirc, ownEntity.nextDirection.nextDirc, Time.deltaTime * MinRotaRadius, 0).normalized;
            ownEntity.ReplaceDirection(direction);
        }
    }

    private void OnDestroy()
    {
        // Entitas returns the cached group for an equal matcher, so these fresh GetGroup calls
        // reach the same events that Awake subscribed to.
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerInHome)).OnEntityUpdated -= lineUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth)).OnEntityUpdated -= HealthUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Position)).OnEntityUpdated -= moveUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank, GameMatcher.ID)).OnEntityUpdated -= RankUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank, GameMatcher.ID)).OnEntityAdded -= RankAdd;
        // The name label was instantiated on its own in AddName, so it is destroyed explicitly
        // here.
        if (NameGameObject != null)
        {
            Destroy(NameGameObject);
        }
    }

    /// <summary>
    /// Only the Player layer takes any action. The local ownEntity shadows the field and is looked
    /// up again for each collision.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        GameEntity ownEntity = gameObject.GetEntity();
        GameEntity collisionEntity = collision.gameObject.GetEntity();
        if (layerType == LayerType.Player)
        {
            if (collisionEntity != null && collisionEntity.isProp)
            {
                // Every prop case reads configuration entry 1. It replaces the component when
                // present, which restarts its hold time, and adds it otherwise.
                switch (collisionEntity.propType.type)
                {
                    case PropType.Bigger:
                        BigerPropConfigure bigerPropConfigure = MyinfoData.getBigerPropConfigure(1);
                        if (ownEntity.hasPropBig)
                        {
                            ownEntity.ReplacePropBig(int.Parse(bigerPropConfigure.holdTime), float.Parse(bigerPropConfigure.headScale, CultureInfo.InvariantCulture), float.Parse(bigerPropConfigure.pathScale, CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            ownEntity.AddPropBig(int.Parse(bigerPropConfigure.holdTime), float.Parse(bigerPropConfigure.headScale, CultureInfo.InvariantCulture), float.Parse(bigerPropConfigure.pathScale, CultureInfo.InvariantCulture));
                        }
                        break;
                    case PropType.Shield:
                        ShieldPropConfigure shieldPropConfigure = MyinfoData.getShieldPropConfigure(1);
                        if (!ownEntity.hasPropShield)
                        {
                            ownEntity.AddPropShield(int.Parse(shieldPropConfigure.holdTime), true);
                        }
                        else
                        {
                            ownEntity.ReplacePropShield(int.Parse(shieldPropConfigure.holdTime), true);
                        }
                        break;
                    case PropType.SpeedDown:
                        SpeedDownPropConfigure speedDownPropConfigure = MyinfoData.getSpeedDownPropConfigure(1);
                        if (!ownEntity.hasPropSpeedDown)
                        {
                        }
                        else
                        {
                        }

                        break;

                    case PropType.SpeedUp:
                        SpeedUpPropConfigure speedUpPropConfigure = MyinfoData.getSpeedUpPropConfigure(1);
                        if (!ownEntity.hasPropSpeedUp)
                        {
                            ownEntity.AddPropSpeedUp(int.Parse(speedUpPropConfigure.holdTime), float.Parse(speedUpPropConfigure.speed, CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            ownEntity.ReplacePropSpeedUp(int.Parse(speedUpPropConfigure.holdTime), float.Parse(speedUpPropConfigure.speed, CultureInfo.InvariantCulture));
                        }
                        break;
                    default:
                        break;
                }
                // Whatever the prop type, the prop entity is flagged for destruction once touched.
                collisionEntity.isDestroy = true;
            }
            else if (collisionEntity != null && collisionEntity.isPlayer)
            {
                // Each side is checked on its own. When both players are alive and away from home,
                // both receive a KillByWho naming the other, and both kill counts go up.
                if (!collisionEntity.noHealth.noHealth && !collisionEntity.playerInHome.value)
                {
                    collisionEntity.ReplaceKillByWho(ownEntity.iD.id, ownEntity.name.name);
                    ownEntity.ReplaceKillCount(ownEntity.killCount.value + 1);
                    if (ownEntity.iD.id == MyinfoData.ID)
                    {
                    }
                }
                // Mirror of the block above, with the roles of the two players swapped.
                if (!ownEntity.noHealth.noHealth && !ownEntity.playerInHome.value)
                {
                    ownEntity.ReplaceKillByWho(collisionEntity.iD.id, collisionEntity.name.name);
                    collisionEntity.ReplaceKillCount(collisionEntity.killCount.value + 1);
                    if (collisionEntity.iD.id == MyinfoData.ID)
                    {
                    }

                }

            }

        }
        else if (layerType == LayerType.Prop)
        {

        }
        else if (layerType == LayerType.Wall)
        {
            if (collisionEntity != null && collisionEntity.isPlayer)
            {
               
            }
            else if (collisionEntity != null && collisionEntity.isProp)
            {
              
            }
        }

    }

    /// <summary>
    /// Only entities other than the local player (MyinfoData.ID) get a floating name label loaded
    /// from Resources.
    /// </summary>
    private void AddName()
    {
        // The entity is looked up again through gameObject.GetEntity rather than the ownEntity
        // field.
        if (gameObject.GetEntity().iD.id != MyinfoData.ID)
        {
            NameGameObject = Instantiate(Resources.Load<GameObject>("NamePrefab"));
            nameText = NameGameObject.GetComponent<TextMesh>();
            nameText.text = gameObject.GetEntity().name.name;

        }

    }
    /// <summary>
    /// id was just assigned from this same entity in Start, so this check holds there and the badge
    /// object is always created.
    /// </summary>
    private void AddRank()
    {
        if (gameObject.GetEntity().iD.id == id)
        {
            RankGo = Instantiate(Resources.Load<GameObject>("RankPrefab"));
            sr = RankGo.GetComponent<SpriteRenderer>();
        }
    }
    /// <summary>
    /// Linear search for a sprite whose name is the rank number, for example "2" for rank 2. A
    /// later match overrides an earlier one. When nothing matches, the returned value is a newly
    /// constructed Sprite.
    /// </summary>
    private Sprite GetRankIcon(int rank)
    {
        Sprite sprite = new Sprite();
        for (int i = 0; i < rankIconList.Count; i++)
        {
            if (rankIconList[i].name == rank.ToString())
            {
                sprite = rankIconList[i];
            }
        }
        return sprite;
    }

    /// <summary>
    /// Waits five frames. It then raises the revive UI event for the local player, or flags an AI
    /// entity for rebuilding.
    /// </summary>
    private IEnumerator waitRebuild(GameEntity entity)
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        if (entity.iD.id == MyinfoData.ID)
        {
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoReviveUI);
        }
        if (entity.isAI)
        {
            entity.isAIRebuild = true;
        }
    }

    #region 管制line
    //初始化拖尾
    private void initPar()
    {
        // path 相比其他 prop 特殊之处是本身没有mesh 需要渲染特殊处理
        if (gameObject.GetEntity().pathID.value == -1)
        {
            // A pathID of -1 means the entity has no path skin, so the particle trail stays
            // hidden.
            ps.gameObject.SetActive(false);

        }
        else
        {
            ps.gameObject.SetActive(true);

            // The particle material takes its texture from the entity's path sprite before
            // playback starts.
            parRenderer.material.mainTexture = gameObject.GetEntity().pathID.sprite.texture;
            ps.Play();
        }
    }
    void driectionUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {

    }
    /// <summary>
    /// Besides setting the colour, it leaves the trail cleared and disabled; lineUpdate turns it on
    /// when the player leaves home.
    /// </summary>
    private void initTrailLine(int pathColorID)
    {
        // The color index is taken from the last two digits of the id and moved down by one, as
        // in ColliderCtrl1, so ids ending in 01..10 map to colors 0..9.
        pathColor = colors[(pathColorID % 100) - 1];
        // The colour is written to the material's "_TintColor" property.
        mRenderer.material.SetColor("_TintColor", pathColor);
        line.Clear();
        line.enabled = false;
    }

    /// <summary>
    /// Runs on every PlayerInHome replacement for any player and acts only on this object's entity.
    /// </summary>
    void lineUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == ownEntity.iD.id)
        {
            if (entity.playerInHome.value)
            {
                line.Clear();
                line.enabled = false;
                // Arriving home closes the loop, and setting run makes updateRotine perform the
                // capture on its next pass.
                run = true;
            }
            else
            {
                // Leaving home starts a fresh trail, cleared first so that no segment from the
                // last trip remains.
                line.Clear();
                line.enabled = true;
            }
        }
    }

    /// <summary>
    /// Copies the entity position onto the transform with z fixed at 1.5. Dead players are skipped,
    /// so the object stays where it died.
    /// </summary>
    void moveUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == ownEntity.iD.id && !entity.noHealth.noHealth)
        {
            position = entity.position.value;
            position.z = 1.5f;
            transform.position = position;
        }
    }

    /// <summary>
    /// Death hides the trail, the particles and the name. Revival shows the particles again only if
    /// the entity has a path skin, and shows the name. The trail itself is turned back on by
    /// lineUpdate.
    /// </summary>
    void HealthUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == ownEntity.iD.id)
        {
            if (entity.noHealth.noHealth)
            {
                line.enabled = false;
                ps.gameObject.SetActive(false);
                if (NameGameObject != null)
                {
                    NameGameObject.SetActive(false);
                }

            }
            else
            {
                if (entity.pathID.value != -1)
                {
                    ps.gameObject.SetActive(true);
                }
                if (NameGameObject != null)
                {
                    NameGameObject.SetActive(true);
                }
            }
        }
    }
    #endregion
    #region 瞄点算法
    GameObject _go;

    /// <summary>
    /// Created on first access only, and named with this object's id.
    /// </summary>
    GameObject go
    {
        get
        {
            if (_go == null)
            {
                _go = new GameObject();
                _go.name = "为" + id + "方向插值辅助用";
            }
            return _go;
        }
    }

    void DirectionUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (layerType == LayerType.Player && entity.iD.id == ownEntity.iD.id)
        {

        }
    }
    void capture(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == ownEntity.iD.id)
        {

        }
    }

    /// <summary>
    /// Set by lineUpdate and reset by updateRotine once a capture has finished.
    /// </summary>
    private bool run;
    private float time1;       // 运算时间

    /// <summary>
    /// The capture is split across frames. setWillCapture runs first and yields a frame if it took
    /// over 0.001 s (1 ms). capture follows and always yields. Only then are the affected players
    /// notified.
    /// </summary>
    private IEnumerator updateRotine()
    {
        while (true)
        {
            if (run)
            {

                // 玩家不一定被赋值过来
                if (ownEntity == null)
                {
                    // Start may not have run yet when the coroutine first finds run set, so the
                    // entity is fetched here when needed.
                    ownEntity = gameObject.GetEntity();
                }

                // 计算画圈时间
                time1 = Time.realtimeSinceStartup;
                // Must run before capture, because it fills stack and dic, which capture consumes.
                setWillCapture(ownEntity);
                time1 = Time.realtimeSinceStartup - time1;
                if (time1 > 0.001f)
                {
                    yield return null;
                }


                //捕获
                time1 = Time.realtimeSinceStartup;
                capture(ownEntity);

                time1 = Time.realtimeSinceStartup - time1;

                yield return null;

                // Replace raises the component's update event even when the value is unchanged, so
                // observers of PlayerOccupation refresh for every player who lost tiles.
                foreach (var item in occupationList)
                {
                    foreach (var item2 in players.GetEntities())
                    {
                        if (item == item2.iD.id)
                        {
                            item2.ReplacePlayerOccupation(item2.playerOccupation.value);
                        }
                    }
                }
                // Cleared only after the whole capture, so one trip home yields one capture pass.
                run = false;

                yield return null;

            }
            else
            {
                yield return null;
            }
        }
    }


    #endregion
    #region 新的计算图形面积的方法

    /// <summary>
    /// Seed tiles known to lie outside the enclosed area; capture floods outward from them.
    /// </summary>
    private Stack<Map> stack = new Stack<Map>();

    private int[,] mapStatus;

    private Vector2 point;
    private Vector2 p;
    private int index;
    private Map map;
    private float time;
    /// <summary>
    /// Map indexes (each key equals its value) of tiles that may lie inside the loop; capture
    /// removes the ones reachable from outside.
    /// </summary>
    private Dictionary<int, int> dic = new Dictionary<int, int>();
    private Dictionary<int, int> dic1 = new Dictionary<int, int>();
    private int maxY;
    private int minY;
    private int y;
    private List<int> list = new List<int>();
    private int count;
    private Map _map;

    /// <summary>
    /// Prepares a capture. It first converts this player's own trail tiles, then classifies each
    /// column of the capture bounds, padded by one tile, into outside tiles and interior
    /// candidates. count starts from the number of trail tiles converted here.
    /// </summary>
    private void setWillCapture(GameEntity ownEntity)
    {
        // All per-capture state is reset here, so a capture never sees leftovers from the previous
        // one.
        occupationList.Clear();
        time = Time.realtimeSinceStartup;
        // 清除字典保留的信息

        dic.Clear();

        stack.Clear();
        list.Clear();
        count = 0;

        // 设置分支使非玩家跳过
        if (ownEntity.hasPlayerInHome && ownEntity.playerInHome.value)
        {



            // Scans the sign bounds padded by one tile. Each sign or signPath tile carrying this
            // player's signID becomes captured, and may add a previous owner to occupationList.
            for (int x = (int)ownEntity.signBoundary.minX.x - 1; x <= ownEntity.signBoundary.maxX.x + 1; x++)
            {
                for (int y = (int)ownEntity.signBoundary.minY.y - 1; y <= ownEntity.signBoundary.maxY.y + 1; y++)
                {
                    point = Vector2.right * x + Vector2.up * y;
                    map = MapTools.instance.getMapes(point);
                    if (map.mapType == MapType.sign || map.mapType == MapType.signPath)
                    {
                        if (map.signID == ownEntity.iD.id)
                        {
                            count += 1;
                            setMyCapture(index, ownEntity, map);
                        }
                    }
                }
            }
            // Collapses the sign bounds to the path end position, so they describe a single point
            // until the player signs new tiles.
            ownEntity.ReplaceSignBoundary(ownEntity.playerStartEnd.endMapPosition, ownEntity.playerStartEnd.endMapPosition, ownEntity.playerStartEnd.endMapPosition, ownEntity.playerStartEnd.endMapPosition);



            // Padding by one tile guarantees an outer ring of tiles that cannot be inside the
            // loop, which gives the flood fill somewhere to start.
            for (int x = (int)ownEntity.captureBoundary.minX.x - 1; x <= ownEntity.captureBoundary.maxX.x + 1; x++)
            {
                //min y
                //填充入栈
                for (int y = (int)ownEntity.captureBoundary.minY.y - 1; y <= ownEntity.captureBoundary.maxY.y + 1; y++)
                {
                    point = Vector2.right * x + Vector2.up * y;
                    map = MapTools.instance.getMapes(point);

                    // The two padding columns are wholly outside, so every tile in them is marked
                    // type 1 and pushed as a seed.
                    if (x == (int)ownEntity.captureBoundary.minX.x - 1 || x == (int)ownEntity.captureBoundary.maxX.x + 1)
                    {
                        map.type = 1;
                        stack.Push(map);
                        MapTools.instance.setMapsStatus(map);
                    }
                    else
                    {
                        // Scans upward and marks tiles as outside until it meets the first tile
                        // this player has captured. The tile below that one becomes a seed, and
                        // minY records the row.
                        if ((map.mapType == MapType.capture || map.mapType == MapType.signPath))
                        {
                            if (map.captureID == ownEntity.iD.id)
                            {
                                point = Vector2.right * x + Vector2.up * (y - 1);
                                map = MapTools.instance.getMapes(point);
                                map.type = 1;
                                stack.Push(map);
                                minY = y;
                                MapTools.instance.setMapsStatus(map);
                                // Example: with captured tiles at y=1 and y=4 in a column padded
                                // to -1..6, rows -1 and 0 become outside, row 0 is pushed, and
                                // minY becomes 1.
                                break;
                            }
                        }
                        map.type = 1;
                        MapTools.instance.setMapsStatus(map);
                    }
                }
                //max y
                //填充入栈
                for (int y = (int)ownEntity.captureBoundary.maxY.y + 1; y >= minY; y--)
                {
                    // The padding columns were fully handled by the upward scan, so the downward
                    // and middle passes skip them.
                    if (x == (int)ownEntity.captureBoundary.minX.x - 1 || x == (int)ownEntity.captureBoundary.maxX.x + 1)
                    {
                        break;
                    }
                    point = Vector2.right * x + Vector2.up * y;
                    map = MapTools.instance.getMapes(point);
                    if ((map.mapType == MapType.capture || map.mapType == MapType.signPath))
                    {
                        if (map.captureID == ownEntity.iD.id)
                        {
                            // Mirror of the upward scan: the tile above the topmost own tile
                            // becomes a seed, and maxY records that row. In the example, rows 6
                            // and 5 become outside, row 5 is pushed, and maxY becomes 4.
                            point = Vector2.right * x + Vector2.up * (y + 1);
                            map = MapTools.instance.getMapes(point);
                            map.type = 1;
                            stack.Push(map);
                            maxY = y;
                            MapTools.instance.setMapsStatus(map);
                            break;
                        }
                    }
                    map.type = 1;

                    MapTools.instance.setMapsStatus(map);
                }
                //中间
                for (int y = minY; y <= maxY; y++)
                {
                    // Between minY and maxY, own captured tiles are marked type 1. Every other
                    // tile becomes an interior candidate with type 0 and goes into dic. In the
                    // example, rows 2 and 3 go into dic.
                    if (x == (int)ownEntity.captureBoundary.minX.x - 1 || x == (int)ownEntity.captureBoundary.maxX.x + 1)
                    {
                        break;
                    }
                    point = Vector2.right * x + Vector2.up * y;
                    map = MapTools.instance.getMapes(point);
                    if ((map.mapType == MapType.capture || map.mapType == MapType.signPath))
                    {
                        if (map.captureID == ownEntity.iD.id)
                        {
                            map.type = 1;
                            MapTools.instance.setMapsStatus(map);
                            continue;
                        }
                    }
                    map.type = 0;
                    index = MapTools.instance.getMapsIndex(point);
                    dic.Add(index, index);
                    MapTools.instance.setMapsStatus(map);
                }
            }
        }
    }
    /// <summary>
    /// Flood fill from the outside seeds through six neighbours. Each reached tile is dropped from
    /// dic, so whatever stays in dic is enclosed by this player's territory. The loop ends early
    /// once no candidates remain.
    /// </summary>
    private void capture(GameEntity ownEntity)
    {
        while (stack.Count() > 0 && dic.Count > 0)
        {
            map = stack.Pop();

            map.type = 1;
            MapTools.instance.setMapsStatus(map);
            // 上
            point = WillCaptureSystem.getNearPosition(map.mapPosition, Direction.up);
            // Each of the six directions follows the same steps: get the neighbour position, turn
            // it into a map index, and let setDicAndStack decide.
            index = MapTools.instance.getMapsIndex(point);
            setDicAndStack(index, ownEntity);
            // 右上
            point = WillCaptureSystem.getNearPosition(map.mapPosition, Direction.rightUp);
            index = MapTools.instance.getMapsIndex(point);
            setDicAndStack(index, ownEntity);
            // 右下
            point = WillCaptureSystem.getNearPosition(map.mapPosition, Direction.rightDown);
            index = MapTools.instance.getMapsIndex(point);
            setDicAndStack(index, ownEntity);
            // 左上
            point = WillCaptureSystem.getNearPosition(map.mapPosition, Direction.leftUp);
            index = MapTools.instance.getMapsIndex(point);
            setDicAndStack(index, ownEntity);
            // 左下
            point = WillCaptureSystem.getNearPosition(map.mapPosition, Direction.leftDown);
            index = MapTools.instance.getMapsIndex(point);
            setDicAndStack(index, ownEntity);
            // 下
            point = WillCaptureSystem.getNearPosition(map.mapPosition, Direction.down);
            index = MapTools.instance.getMapsIndex(point);
            setDicAndStack(index, ownEntity);
        }
        // Adds the enclosed tiles to the converted trail tiles counted in setWillCapture, and
        // grows holdSize by that total.
        count += dic.Count;
        ownEntity.ReplaceHoldSize(ownEntity.holdSize.size + count);
        // Every remaining candidate is enclosed and is handed to setMyCapture, which also records
        // any players who lose those tiles.
        foreach (var item in dic)
        {
            setMyCapture(item.Key, ownEntity, MapTools.instance.getMaps(item.Key));
        }
    }

    /// <summary>
    /// A neighbour reached from outside can never be enclosed, so it leaves dic at once. It is
    /// pushed to continue the flood only if it lies in the padded capture bounds and is still type
    /// 0, so already visited tiles and own territory stop the fill.
    /// </summary>
    private void setDicAndStack(int index, GameEntity player)
    {
        Map map = MapTools.instance.getMaps(index);
        if (dic.ContainsKey(index))
        {
            dic.Remove(index);
        }
        // The bounds test keeps the fill inside the rectangle prepared by setWillCapture, where
        // every tile has a type assigned for this pass.
        if (map.mapPosition.x >= player.captureBoundary.minX.x - 1 &&
        map.mapPosition.x <= player.captureBoundary.maxX.x + 1 &&
        map.mapPosition.y >= player.captureBoundary.minY.y - 1 &&
        map.mapPosition.y <= player.captureBoundary.maxY.y + 1 &&
        map.type == 0)
        {
            stack.Push(MapTools.instance.getMaps(index));
        }
    }
    /// <summary>
    /// Returns true as soon as one of the six neighbours of point is a capture or signPath tile
    /// owned by player. The directions are checked in the order up, rightUp, rightDown, down,
    /// leftUp, leftDown.
    /// </summary>
    private bool typeOk(Vector2 point, GameEntity player)
    {
        bool ok = false;
        // 上
        p = WillCaptureSystem.getNearPosition(point, Direction.up);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                ok = true;
                return ok;
            }
        }
        // 右上
        p = WillCaptureSystem.getNearPosition(point, Direction.rightUp);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                ok = true;
                return ok;
            }
        }
        // 右下
        p = WillCaptureSystem.getNearPosition(point, Direction.rightDown);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                ok = true;
                return ok;
            }
        }


        // 下
        p = WillCaptureSystem.getNearPosition(point, Direction.down);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                ok = true;
                return ok;
            }
        }


        // 左上
        p = WillCaptureSystem.getNearPosition(point, Direction.leftUp);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                ok = true;
                return ok;
            }
        }

        // 左下
        p = WillCaptureSystem.getNearPosition(point, Direction.leftDown);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                ok = true;
                return ok;
            }
        }
        return ok;
    }
    /// <summary>
    /// Turns one tile into this player's territory according to its current state, and records the
    /// previous owner in occupationList when the tile was taken from someone. Afterwards it may
    /// move one edge of the capture bounds.
    /// </summary>
    private void setMyCapture(int index, GameEntity player, Map map)
    {
        // A plain sign tile of this player has no other owner, so it is simply converted.
        if (map.mapType == MapType.sign && map.signID == player.iD.id)
        {
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            MapTools.instance.setMapsStatus(map);
        }
        else if (map.mapType == MapType.signPath && map.signID == player.iD.id)
        {
            // A signPath tile of this player also lies on someone's captured ground, and that
            // owner is recorded before the tile is taken.
            foreach (var item in players.GetEntities())
            {
                if (item.iD.id == map.captureID)
                {
                    if (!occupationList.Contains(item.iD.id))
                    {
                        occupationList.Add(item.iD.id);
                    }
                }
            }
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            MapTools.instance.setMapsStatus(map);
        }
        else if (map.mapType == MapType.baseMap)
        {
            // Neutral ground has no owner to notify.
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            MapTools.instance.setMapsStatus(map);
        }
        else if (map.mapType == MapType.capture && map.captureID != player.iD.id)
        {
            // Territory of another player: the owner is recorded so updateRotine can notify them.
            foreach (var item in players.GetEntities())
            {
                if (item.iD.id == map.captureID)
                {
                    if (!occupationList.Contains(item.iD.id))
                    {
                        occupationList.Add(item.iD.id);
                    }
                }
            }
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            MapTools.instance.setMapsStatus(map);
        }
        else if (map.mapType == MapType.sign)
        {
            foreach (var item in players.GetEntities())
            {
                if (item.iD.id == map.signID)
                {
                }
            }
        }
        else if (map.mapType == MapType.signPath && map.captureID != ownEntity.iD.id)
        {
            // signPath tiles captured by someone other than this object's entity only record their
            // capture owner; the tile itself is not changed here.
            foreach (var item in players.GetEntities())
            {
                if (item.iD.id == map.captureID)
                {
                    if (!occupationList.Contains(item.iD.id))
                    {
                        occupationList.Add(item.iD.id);
                    }
                }
                if (item.iD.id == map.signID)
                {
                }
            }
        }


        // 再判断打点

        if (map.mapPosition.x > player.captureBoundary.maxX.x)
        {
            // Only one bound moves per call, the first in the order maxX, minX, maxY, minY that
            // the tile exceeds. The bound is changed in place on the component instead of through
            // a Replace call.
            player.captureBoundary.maxX = map.mapPosition;
        }
        else if (map.mapPosition.x < player.captureBoundary.minX.x)
        {
            player.captureBoundary.minX = map.mapPosition;
        }
        else if (map.mapPosition.y > player.captureBoundary.maxY.y)
        {
            player.captureBoundary.maxY = map.mapPosition;
        }
        else if (map.mapPosition.y < player.captureBoundary.minY.y)
        {
            player.captureBoundary.minY = map.mapPosition;
        }
    }
    #endregion
}
