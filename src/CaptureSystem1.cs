/*
 * A capture pass that runs only while AIActionCtrl.instance.willCapture is set, for each collected
 * player whose playerInHome value is true. setWillCapture first turns the player's sign tiles into
 * captures. It then scans captureBoundary plus a one-cell frame column by column, building dic, a
 * set of candidate cells marked with map type 0, while other scanned cells get type 1. A flood
 * from the frame corner with the lowest x and y moves through type-0 cells and removes every
 * candidate it reaches. Candidates left over are enclosed: they are added to holdSize and passed
 * to setMyCapture.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class CaptureSystem1 : ReactiveSystem<GameEntity>
{
    private IGroup<GameEntity> players;
    /// <summary>
    /// Set of candidate map indices, with key and value equal; it is cleared per player, filled by
    /// the column scan and emptied of reachable cells by the flood.
    /// </summary>
    private Dictionary<int, int> dic = new Dictionary<int, int>();
    private Dictionary<int, int> dic1 = new Dictionary<int, int>();
    private List<int> list = new List<int>();
    /// <summary>
    /// Stack of Map values for the flood, created on the first Execute.
    /// </summary>
    private Stack stack;
    private Vector2 point;
    private Vector2 p;
    private int index;
    private Map map;
    /// <summary>
    /// Timestamp for the step timings written with Debug.LogError.
    /// </summary>
    private float time;
    /// <summary>
    /// Rows of the current column's lowest own tile (minY) and highest own tile (maxY), set during
    /// the column scan.
    /// </summary>
    private int maxY;
    private int minY;
    private int y;
    private Map _map;
    public CaptureSystem1(Contexts ctx) : base(ctx.game)
    {
        players = ctx.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.Player));
    }

    protected override void Execute(List<GameEntity> entities)
    {
        // While willCapture is false the collected entities of this run are not processed.
        if (!AIActionCtrl.instance.willCapture)
        {
            return;
        }
        if (stack == null)
        {
            stack = new Stack();
        }
        
        foreach (var item in entities)
        {
            setWillCapture(item);
        }
    }
    protected override bool Filter(GameEntity entity)
    {
        return entity.playerInHome.value;
    }
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerInHome));
    }

    private void setWillCapture(GameEntity game)
    {
        // The numbered LogError lines report the seconds since the previous mark, rounded to 7
        // places; they change no game state.
        Debug.LogError("1-> " + 0);

        time = Time.realtimeSinceStartup;
        dic.Clear();
        stack.Clear();

        Debug.LogError("2-> " + (System.Math.Round((Time.realtimeSinceStartup - time), 7)));
        time = Time.realtimeSinceStartup;
        if (game.hasPlayerInHome && game.playerInHome.value)
        {
            // The player's own sign and signPath tiles in signBoundary plus a one-cell margin are
            // captured first, which widens captureBoundary before the column scan reads it; these
            // tiles are not counted in holdSize.
            for (int i = (int)game.signBoundary.minX.x - 1; i <= game.signBoundary.maxX.x + 1; i++)
            {
                for (int j = (int)game.signBoundary.minY.y - 1; j <= game.signBoundary.maxY.y + 1; j++)
                {
                    point = Vector2.right * i + Vector2.up * j;
                    index = MapTools.instance.getMapsIndex(point);
                    map = MapTools.instance.getMaps(index);
                    if (map.mapType == MapType.sign || map.mapType == MapType.signPath)
                    {
                        if (map.signID == game.iD.id)
                        {
                            setMyCapture(index, game);
                        }
                    }
                }
            }
            Debug.LogError("3-> " + (System.Math.Round((Time.realtimeSinceStartup - time), 7)));
            time = Time.realtimeSinceStartup;

            // Once the sign tiles are taken, the sign box shrinks to the single point
            // endMapPosition.
            game.ReplaceSignBoundary(game.playerStartEnd.endMapPosition,
                game.playerStartEnd.endMapPosition, game.playerStartEnd.endMapPosition,
                game.playerStartEnd.endMapPosition);

            // Frame columns make every row a type-0 candidate, which gives the flood a path all
            // the way round the box. In an inner column, cells below the lowest own tile and above
            // the highest get type 1 unless a walk finds they touch own territory, and every
            // non-own cell between those two rows becomes a candidate.
            for (int i = (int)game.captureBoundary.minX.x - 1; i <= game.captureBoundary.maxX.x + 1; i++)
            {
                // A column without an own tile keeps this empty span, so it adds no candidates.
                minY = (int)game.captureBoundary.maxY.y + 1;
                maxY = minY - 1;
                for (int j = (int)game.captureBoundary.minY.y - 1; j <= game.captureBoundary.maxY.y + 1; j++)
                {
                    point = Vector2.right * i + Vector2.up * j;
                    index = MapTools.instance.getMapsIndex(point);
                    map = MapTools.instance.getMaps(index);
                    if (i == (int)game.captureBoundary.minX.x - 1 || i == (int)game.captureBoundary.maxX.x + 1)
                    {
                        map.type = 0;
                        dic.Add(index, index);
                        MapTools.instance.setMapsStatus(map);
                    }
                    else
                    {
                        if (map.mapType == MapType.capture || map.mapType == MapType.signPath)
                        {
                            if (map.captureID == game.iD.id)
                            {
                                y = j;
                                minY = j;
                                // Walks down from the player's own tile, adding cells that touch
                                // the player's territory; minY keeps the row of that own tile.
                                while (y >= game.captureBoundary.minY.y + 1)
                                {
                                    y--;
                                    point = Vector2.right * i + Vector2.up * y;
                                    if (typeOk(point, game))
                                    {
                                        index = MapTools.instance.getMapsIndex(point);
                                        map = MapTools.instance.getMaps(index);
                                        map.type = 0;
                                        // Dictionary.Add throws on a duplicate key; the walks and
                                        // the span between minY and maxY take separate rows of the
                                        // column.
                                        dic.Add(index, index);
                                        MapTools.instance.setMapsStatus(map);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        // Cells below the column's first own tile are marked type 1 here; the walk
                        // down may later turn some of them back to 0.
                        map.type = 1;
                        MapTools.instance.setMapsStatus(map);
                    }
                }
                // minY is the row of this column's lowest own tile; this pass finds the highest one
                // and keeps its row in maxY.
                for (int k = (int)game.captureBoundary.maxY.y + 1; k >= minY; k--)
                {
                    if (i == (int)game.captureBoundary.minX.x - 1 || i == (int)game.captureBoundary.maxX.x + 1)
                    {
                        break;
                    }
                    point = Vector2.right * i + Vector2.up * k;
                    index = MapTools.instance.getMapsIndex(point);
                    map = MapTools.instance.getMaps(index);
                    if (map.mapType == MapType.capture || map.mapType == MapType.signPath)
                    {
                        if (map.captureID == game.iD.id)
                        {
                            y = k;
                            maxY = k;
                            // Walks up inside the box, as the walk down does.
                            while (y <= game.captureBoundary.maxY.y - 1)
                            {
                                y++;
                                point = Vector2.right * i + Vector2.up * y;
                                if (typeOk(point, game))
                                {
                                    index = MapTools.instance.getMapsIndex(point);
                                    map = MapTools.instance.getMaps(index);
                                    map.type = 0;
                                    dic.Add(index, index);
                                    MapTools.instance.setMapsStatus(map);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    map.type = 1;
                    MapTools.instance.setMapsStatus(map);
                }
                // Example: with box rows 2 to 7 and own tiles at rows 3 and 6, the walk down can
                // test only row 2 and the walk up only row 7, each added if typeOk. This span then
                // adds rows 4 and 5 as candidates and gives rows 3 and 6 type 1, while rows 1 and
                // 8 stay type 1.
                for (int y = minY; y <= maxY; y++)
                {
                    if (i == (int)game.captureBoundary.minX.x - 1 || i == (int)game.captureBoundary.maxX.x + 1)
                    {
                        break;
                    }
                    point = Vector2.right * i + Vector2.up * y;
                    index = MapTools.instance.getMapsIndex(point);
                    map = MapTools.instance.getMaps(index);
                    if (map.mapType == MapType.capture || map.mapType == MapType.signPath)
                    {
                        if (map.captureID == game.iD.id)
                        {
                            map.type = 1;
                            MapTools.instance.setMapsStatus(map);
                            continue;
                        }
                    }
                    map.type = 0;
                    dic.Add(index, index);
                    MapTools.instance.setMapsStatus(map);
                }
            }
            Debug.LogError("4-> " + (System.Math.Round((Time.realtimeSinceStartup - time), 7)));
            time = Time.realtimeSinceStartup;
            // The frame columns always put this corner in dic with type 0, so the flood can start
            // there; it is removed here because setDicAndStack is never called for the start cell.
            point = Vector2.right * (int)(game.captureBoundary.minX.x - 1) + Vector2.up * (int)(game.captureBoundary.minY.y - 1);
            index = MapTools.instance.getMapsIndex(point);
            map = MapTools.instance.getMaps(index);
            stack.Push(map);
            if (dic.ContainsKey(index))
            {
                dic.Remove(index);
            }
            Debug.LogError("5-> " + (System.Math.Round((Time.realtimeSinceStartup - time), 7)));
            time = Time.realtimeSinceStartup;
            // Each popped cell is set to type 1 before its six neighbours are checked, so it is
            // not pushed again afterwards; a cell pushed twice before its first pop is just
            // handled twice with the same result.
            while (stack.Count() > 0)
            {

                map = stack.Pop();
                map.type = 1;
                MapTools.instance.setMapsStatus(map);
                point = WillCaptureSystem.getNearPosition(
                    map.mapPosition, Direction.up);
                index = MapTools.instance.getMapsIndex(point);
                setDicAndStack(index, game);

                point = WillCaptureSystem.getNearPosition(
                    map.mapPosition, Direction.rightUp);
                index = MapTools.instance.getMapsIndex(point);
                setDicAndStack(index, game);

                point = WillCaptureSystem.getNearPosition(
                    map.mapPosition, Direction.rightDown);
                index = MapTools.instance.getMapsIndex(point);
                setDicAndStack(index, game);

                point = WillCaptureSystem.getNearPosition(
                    map.mapPosition, Direction.leftUp);
                index = MapTools.instance.getMapsIndex(point);
                setDicAndStack(index, game);

                point = WillCaptureSystem.getNearPosition(
                    map.mapPosition, Direction.leftDown);
                index = MapTools.instance.getMapsIndex(point);
                setDicAndStack(index, game);

                point = WillCaptureSystem.getNearPosition(
                    map.mapPosition, Direction.down);
                index = MapTools.instance.getMapsIndex(point);
                setDicAndStack(index, game);
            }
            Debug.LogError("6-> " + (System.Math.Round((Time.realtimeSinceStartup - time), 7)));
            time = Time.realtimeSinceStartup;
            // Every index left in dic was never reached from the frame, so it counts as enclosed;
            // holdSize grows by that count before setMyCapture runs on each entry.
            game.ReplaceHoldSize(game.holdSize.size + dic.Count);
            foreach (var item in dic)
            {
                setMyCapture(item.Key, game);
            }
            Debug.LogError("7-> " + (System.Math.Round((Time.realtimeSinceStartup - time), 7)));
            time = Time.realtimeSinceStartup;
        }
    }
    /// <summary>
    /// Any neighbour the flood touches leaves dic whatever its type, but it is pushed only if it
    /// lies within the box plus the one-cell frame and still has type 0, so the flood never goes
    /// past the frame.
    /// </summary>
    private void setDicAndStack(int index, GameEntity player)
    {
        Map map = MapTools.instance.getMaps(index);
        if (dic.ContainsKey(index))
        {
            dic.Remove(index);
        }
        if (map.mapPosition.x >= player.captureBoundary.minX.x - 1 && map.mapPosition.x <= player.captureBoundary.maxX.x + 1
            && map.mapPosition.y >= player.captureBoundary.minY.y - 1 && map.mapPosition.y <= player.captureBoundary.maxY.y + 1
            && map.type == 0)
        {
            stack.Push(MapTools.instance.getMaps(index));
        }
    }
    /// <summary>
    /// Returns true as soon as one of the six neighbours of point is the player's capture or
    /// signPath tile by captureID; the walks use it to keep only cells that border the player's
    /// territory.
    /// </summary>
    private bool typeOk(Vector2 point, GameEntity player)
    {
        bool b = false;
        p = WillCaptureSystem.getNearPosition(
            point, Direction.up);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                b = true;
                return b;
            }
        }

        p = WillCaptureSystem.getNearPosition(
            point, Direction.rightUp);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                b = true;
                return b;
            }
        }

        p = WillCaptureSystem.getNearPosition(
            point, Direction.rightDown);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                b = true;
                return b;
            }
        }

        p = WillCaptureSystem.getNearPosition(
            point, Direction.down);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                b = true;
                return b;
            }
        }

        p = WillCaptureSystem.getNearPosition(
            point, Direction.leftUp);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                b = true;
                return b;
            }
        }

        p = WillCaptureSystem.getNearPosition(
            point, Direction.leftDown);
        _map = MapTools.instance.getMapes(p);
        if (_map.mapType == MapType.capture || _map.mapType == MapType.signPath)
        {
            if (_map.captureID == player.iD.id)
            {
                b = true;
                return b;
            }
        }

        return b;
    }
    /// <summary>
    /// Unlike CaptureSystem, this version takes no rival tiles and kills no one; the box grows on
    /// every side that the tile lies beyond.
    /// </summary>
    private void setMyCapture(int index, GameEntity player)
    {
        Map map = MapTools.instance.getMaps(index);
        if (map.mapType == MapType.sign && map.signID == player.iD.id)
        {
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            MapTools.instance.setMapsStatus(map);
        }
        else if (map.mapType == MapType.signPath && map.signID == player.iD.id)
        {
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            MapTools.instance.setMapsStatus(map);
        }
        else if (map.mapType == MapType.baseMap)
        {
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            MapTools.instance.setMapsStatus(map);
        }
        // Example: a tile at (4,9) with minX at (6,3) moves minX to (4,9); the fields are set in
        // place, so no replace event is raised.
        if (map.mapPosition.x > player.captureBoundary.maxX.x)
        {
            player.captureBoundary.maxX = map.mapPosition;
        }
        if (map.mapPosition.x < player.captureBoundary.minX.x)
        {
            player.captureBoundary.minX = map.mapPosition;
        }
        if (map.mapPosition.y > player.captureBoundary.maxY.y)
        {
            player.captureBoundary.maxY = map.mapPosition;
        }
        if (map.mapPosition.y < player.captureBoundary.minY.y)
        {
            player.captureBoundary.minY = map.mapPosition;
        }
    }
}
