/*
 * When a live, moving player's playerInHome value is true, turns that player's sign tiles into
 * captured tiles, then captures every region of the capture box that the player's own tiles wall
 * in. Execute sends each collected player through FillMap. FillMap runs signToCapture to write the
 * box into mapStatus, then TestArea to find regions that cannot reach the box edge, then fillArea
 * to take them. setMyCapture changes each tile and widens captureBoundary. Rivals who lose tiles
 * are gathered in occupationList and have their occupation components replaced afterwards, and a
 * rival whose sign trail is crossed is marked dead.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class CaptureSystem : ReactiveSystem<GameEntity>
{
    private IGroup<GameEntity> players;
    private IGroup<GameEntity> cameras;
    /// <summary>
    /// Integer camera bounds, copied in Execute from a camera entity and read by setMyCapture to
    /// choose each tile's starting captureScale.
    /// </summary>
    private int minX;
    private int maxX;
    private int minY;
    private int maxY;
    /// <summary>
    /// Work grid over the capture box: signToCapture writes 0 for the player's own capture or
    /// signPath tiles and 1 for everything else, and TestArea sets cells to 0 as it visits them.
    /// </summary>
    private int[,] mapStatus;
    /// <summary>
    /// Scratch stack shared by TestArea and fillArea; each clears it first, and neither calls the
    /// other.
    /// </summary>
    private PointStack stack1;
    private int x;
    private int y;
    private Map map;
    private int count;
    private Point pt;
    /// <summary>
    /// Ids of rivals who lost a signPath or captured tile during the current FillMap; FillMap
    /// clears it at the start and Execute reads it right after.
    /// </summary>
    private List<int> occupationList = new List<int>();
    private Vector2 rightPoint = Vector2.zero;
    private Vector2 leftPoint = Vector2.right * 1000;
    private Vector2 upPoint = Vector2.zero;
    private Vector2 downPoint = Vector2.up * 1000;
    public CaptureSystem(Contexts ctx) : base(ctx.game)
    {
        players = ctx.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.Player));
        cameras = ctx.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.Camera));
        // Starts as a 1 by 1 grid; Execute reallocates it from the MapTools sizes before any fill.
        mapStatus = new int[1, 1];
    }

    protected override void Execute(List<GameEntity> entities)
    {
        if (stack1 == null)
        {
            stack1 = new PointStack();
        }
        // The grid is rebuilt whenever its total element count differs from
        // MapTools.instance.maxX; a new grid is all zeros, and signToCapture writes the capture
        // box before the scan reads it.
        if(mapStatus.Length != MapTools.instance.maxX)
        {
            mapStatus = new int[MapTools.instance.maxX, MapTools.instance.maxY];
        }
        // Each camera overwrites all four bounds, so with several cameras the last one's box is
        // used; with no camera the bounds keep their earlier values, which are 0 on the first run.
        for (int i = 0; i < cameras.GetEntities().Length; i++)
        {
            minX = (int)cameras.GetEntities()[i].cameraBoundary.minX.x;
            maxX = (int)cameras.GetEntities()[i].cameraBoundary.maxX.x;
            minY = (int)cameras.GetEntities()[i].cameraBoundary.minY.y;
            maxY = (int)cameras.GetEntities()[i].cameraBoundary.maxY.y;
        }
        for (int i = 0; i < entities.Count; i++)
        {
            // Sound and vibration play only when the local player captures, but every collected
            // player is still filled.
            if(entities[i].iD.id == MyinfoData.ID)
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtVector3AndForget("Capture", Vector3.zero,
                    GlobalPersistanceData.Instance.AudioValue.Value);
                VibratorCtrl.instance.playVibrator();
            }
            FillMap(entities[i]);
            // Each rival id in occupationList that has PlayerOccupationOther gets that component
            // set to the capturer's id, and its playerOccupation is replaced with its own current
            // list; rivals without the component are skipped.
            for (int j = 0; j < occupationList.Count; j++)
            {
                for (int k = 0; k < players.GetEntities().Length; k++)
                {
                    if (occupationList[j] == players.GetEntities()[k].iD.id)
                    {
                        
                        if (!players.GetEntities()[k].hasPlayerOccupationOther)
                        {
                            continue;
                        }
                        players.GetEntities()[k]
                            .ReplacePlayerOccupationOther(entities[i].iD.id);
                        players.GetEntities()[k]
                            .ReplacePlayerOccupation(players.GetEntities()[k].playerOccupation.value);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Keeps only players whose playerInHome value is true, who have NoHealth set to false, and who
    /// have Move set to true; every other collected entity is left out of this run.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.playerInHome.value && entity.hasNoHealth &&
            !entity.noHealth.noHealth && entity.hasMove && entity.move.value;
    }
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerInHome));
    }

    /// <summary>
    /// Order matters here: signToCapture's sign captures widen captureBoundary, and it then writes
    /// mapStatus over that widened box, which the scan below reads.
    /// </summary>
    private void FillMap(GameEntity game)
    {
        if (game.noHealth.noHealth)
        {
            return;
        }
        occupationList.Clear();
        count = 0;

        signToCapture(game);

        // The scan covers the capture box, whose mapStatus signToCapture has just set; a region
        // outside the box is never enclosed.
        for (int i = (int)game.captureBoundary.minX.x; i < game.captureBoundary.maxX.x + 1; i++)
        {
            for (int j = (int)game.captureBoundary.minY.y; j < game.captureBoundary.maxY.y + 1; j++)
            {
                // TestArea returns false only if its flood never left the box or the map, so the
                // region is walled in by the player's tiles. It also zeroes the whole region, so
                // the scan does not test that region again. For example, a 2 by 2 gap ringed by
                // own tiles tests false and is filled, while a strip touching the box edge tests
                // true and is left.
                if (mapStatus[i, j] == 1 && !TestArea(game, i, j))
                {
                    fillArea(game, i, j);
                }
            }
        }
        // Example: 5 sign tiles from signToCapture plus 12 filled tiles make count 17, which is
        // added to the old holdSize.
        game.ReplaceHoldSize(game.holdSize.size + count);
        // These four fields are never changed, so the sign boundary is reset to
        // the same constants on every capture.
        game.ReplaceSignBoundary(rightPoint, leftPoint, upPoint, downPoint);
    }
    /// <summary>
    /// Floods over status-1 cells from the start cell and returns true if any pushed neighbour lies
    /// outside the map or the capture box; the flood keeps going after such an escape so that the
    /// whole region is zeroed.
    /// </summary>
    private bool TestArea(GameEntity game, int initialX, int initialY)
    {
        stack1.Clear();
        bool outCapture = false;
        stack1.Push(new Point(initialX, initialY));
        while (stack1.Count() > 0)
        {
            pt = stack1.Pop();
            int x = pt.x;
            int y = pt.y;
            if (x < 0 || x > MapTools.instance.maxX || y < 0 || y > MapTools.instance.maxY)
            {
                outCapture = true;
            }
            else if(x < game.captureBoundary.minX.x || x > game.captureBoundary.maxX.x || 
                y < game.captureBoundary.minY.y || y > game.captureBoundary.maxY.y)
            {
                outCapture = true;
            }
            else if (mapStatus[x, y] == 1)
            {
                mapStatus[x, y] = 0;

                // These are six neighbours on an offset-column grid. For example, (3,5) pushes
                // (3,6), (3,4), (4,6), (2,6), (4,5), (2,5), and (4,5) pushes (4,6), (4,4), (5,5),
                // (3,5), (5,4), (3,4).
                stack1.Push(new Point(x, y + 1));
                stack1.Push(new Point(x, y - 1));
                if (x % 2 == 1)
                {
                    stack1.Push(new Point(x + 1, y + 1));
                    stack1.Push(new Point(x - 1, y + 1));
                    stack1.Push(new Point(x + 1, y));
                    stack1.Push(new Point(x - 1, y));
                }
                else
                {
                    stack1.Push(new Point(x + 1, y));
                    stack1.Push(new Point(x - 1, y));
                    stack1.Push(new Point(x + 1, y - 1));
                    stack1.Push(new Point(x - 1, y - 1));
                }
            }
        }
        return outCapture;
    }
    /// <summary>
    /// Floods from a cell that TestArea found enclosed and hands each tile the player does not own
    /// to setMyCapture; once a tile carries the player's captureID it is not entered again, so the
    /// flood stops at the player's wall. mapStatus is not read here.
    /// </summary>
    private void fillArea(GameEntity game, int initialX, int initialY)
    {
        stack1.Clear();
        stack1.Push(new Point(initialX, initialY));

        while (stack1.Count() > 0)
        {
            pt = stack1.Pop();
            x = pt.x;
            y = pt.y;
            map = MapTools.instance.getMapes(x, y);
            // An exception raised while handling a point, for instance from a null map, is
            // swallowed; only that point is dropped and the flood goes on with the rest of the
            // stack.
            try
            {
                if (map.captureID != game.iD.id)
                {
                    count++;
                    setMyCapture(game, map, x, y);

                    stack1.Push(new Point(x, y + 1));
                    stack1.Push(new Point(x, y - 1));
                    if (x % 2 == 1)
                    {
                        stack1.Push(new Point(x + 1, y + 1));
                        stack1.Push(new Point(x - 1, y + 1));
                        stack1.Push(new Point(x + 1, y));
                        stack1.Push(new Point(x - 1, y));
                    }
                    else
                    {
                        stack1.Push(new Point(x + 1, y));
                        stack1.Push(new Point(x - 1, y));
                        stack1.Push(new Point(x + 1, y - 1));
                        stack1.Push(new Point(x - 1, y - 1));
                    }
                }
            }
            catch(System.Exception)
            {

            }
        }
    }
    /// <summary>
    /// Runs only when playerInHome is present and true. The first pass captures the player's sign
    /// and signPath tiles within signBoundary plus a one-cell margin, counting each one.
    /// </summary>
    private void signToCapture(GameEntity game)
    {
        if (game.hasPlayerInHome && game.playerInHome.value)
        {
            for (int i = (int)game.signBoundary.minX.x - 1; i <= game.signBoundary.maxX.x + 1; i++)
            {
                for (int j = (int)game.signBoundary.minY.y - 1; j <= game.signBoundary.maxY.y + 1; j++)
                {
                    map = MapTools.instance.getMapes(i, j);
                    if (map.mapType == MapType.sign || map.mapType == MapType.signPath)
                    {
                        if (map.signID == game.iD.id)
                        {
                            count++;
                            setMyCapture(game, map, i, j);
                        }
                    }
                }
            }

            // This pass reads captureBoundary after the first pass has widened it, so the newly
            // captured sign tiles act as wall in mapStatus.
            for (int i = (int)game.captureBoundary.minX.x; i <= game.captureBoundary.maxX.x; i++)
            {
                for (int j = (int)game.captureBoundary.minY.y; j <= game.captureBoundary.maxY.y; j++)
                {
                    map = MapTools.instance.getMapes(i, j);
                    if (map.mapType == MapType.capture || map.mapType == MapType.signPath)
                    {
                        if (map.captureID == game.iD.id)
                        {
                            mapStatus[i, j] = 0;
                            continue;
                        }
                    }
                    mapStatus[i, j] = 1;
                }
            }
        }
    }
    /// <summary>
    /// Does nothing at all for a dead player, not even the bound update. Own sign, own signPath,
    /// baseMap, a rival's capture and a rival's sign or signPath all become the player's capture
    /// with signID 0. The signPath and rival-capture cases first list the owner named by captureID
    /// in occupationList, once only. Other tiles keep their type but still widen the bound.
    /// </summary>
    private void setMyCapture(GameEntity player, Map map, int x, int y)
    {
        if (player.noHealth.noHealth)
        {
            return;
        }
        if (map.mapType == MapType.sign && map.signID == player.iD.id)
        {
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            // Tiles inside the camera box start at captureScale 0 with a target of 1, while tiles
            // outside start at their target of 1; every branch repeats this rule.
            if (map.mapPosition.x >= minX && map.mapPosition.x <= maxX && map.mapPosition.y >= minY && map.mapPosition.y <= maxY)
            {
                map.targetCaptureScale = 1;
                map.captureScale = 0;
            }
            else
            {
                map.targetCaptureScale = 1;
                map.captureScale = 1;
            }
            MapTools.instance.setMapsStatus(x, y, map);
        }
        else if (map.mapType == MapType.signPath && map.signID == player.iD.id)
        {
            foreach (var item in players.GetEntities())
            {
                if (item.iD.id == map.captureID && !occupationList.Contains(item.iD.id))
                {
                    occupationList.Add(item.iD.id);
                }
            }
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            if (map.mapPosition.x >= minX && map.mapPosition.x <= maxX && map.mapPosition.y >= minY && map.mapPosition.y <= maxY)
            {
                map.targetCaptureScale = 1;
                map.captureScale = 0;
            }
            else
            {
                map.targetCaptureScale = 1;
                map.captureScale = 1;
            }
            MapTools.instance.setMapsStatus(x, y, map);
        }
        else if (map.mapType == MapType.baseMap)
        {
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;

            if (map.mapPosition.x >= minX && map.mapPosition.x <= maxX && map.mapPosition.y >= minY && map.mapPosition.y <= maxY)
            {
                map.targetCaptureScale = 1;
                map.captureScale = 0;
            }
            else
            {
                map.targetCaptureScale = 1;
                map.captureScale = 1;
            }
            MapTools.instance.setMapsStatus(x, y, map);


        }
        else if (map.mapType == MapType.capture && map.captureID != player.iD.id)
        {
            foreach (var item in players.GetEntities())
            {
                if (item.iD.id == map.captureID && !occupationList.Contains(item.iD.id))
                {
                    occupationList.Add(item.iD.id);
                }
            }
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
            map.signID = 0;
            if (map.mapPosition.x >= minX && map.mapPosition.x <= maxX && map.mapPosition.y >= minY && map.mapPosition.y <= maxY)
            {
                map.targetCaptureScale = 1;
                map.captureScale = 0;
            }
            else
            {
                map.targetCaptureScale = 1;
                map.captureScale = 1;
            }

            MapTools.instance.setMapsStatus(x, y, map);
        }
        else if (map.mapType == MapType.sign || map.mapType == MapType.signPath)
        {
            // Crossing another player's sign or signPath kills that player once, because the
            // noHealth check stops a second crossing in the same fill from adding another kill.
            if (map.signID != player.iD.id)
            {
                foreach (var item in players.GetEntities())
                {
                    if (item.iD.id == map.signID && !item.noHealth.noHealth)
                    {
                        item.ReplaceNoHealth(true);
                        item.ReplaceKillByWho(player.iD.id, player.name.name);
                        player.ReplaceKillCount(player.killCount.value + 1);
                    }
                }

                map.mapType = MapType.capture;
                map.captureID = player.iD.id;
                map.signID = 0;

                if (map.mapPosition.x >= minX && map.mapPosition.x <= maxX && map.mapPosition.y >= minY && map.mapPosition.y <= maxY)
                {
                    map.targetCaptureScale = 1;
                    map.captureScale = 0;
                }
                else
                {
                    map.targetCaptureScale = 1;
                    map.captureScale = 1;
                }

                MapTools.instance.setMapsStatus(x, y, map);
            }
        }
        // The bound fields are set in place rather than through ReplaceCaptureBoundary, so no
        // replace event is raised. Each field stores a whole mapPosition, though only one axis is
        // read; for example, a tile at (9,4) with maxX at (7,2) sets maxX to (9,4).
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
