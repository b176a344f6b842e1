/*
 * Marks each moving player's trail on the hex map and decides what entering a new cell means. When
 * a Player's Position changes, Execute copies the camera boundary into minX..maxY, then setSign
 * finds the player's cell. A wall kills the player, another player's trail kills its owner and
 * raises this player's kill count, and the player's own captured land ends the excursion.
 * Otherwise, addPositionToDic marks the cell and its six neighbours within trail radius, and
 * setSignBoundary counts the accepted cells and widens the trail bounding box.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using Model;


public class PlayerSignSystem : ReactiveSystem<GameEntity>
{
    IGroup<GameEntity> playerGroup;
    IGroup<GameEntity> cameraGroup;
    /// <summary>
    /// Camera boundary in map cells, refreshed on each Execute; it decides whether a newly marked
    /// cell starts at scale 0 or 1.
    /// </summary>
    int minX;
    int maxX;
    int minY;
    int maxY;
    /// <summary>
    /// Scratch values shared by setSign, addPositionToDic and setSignBoundary during one call.
    /// </summary>
    Map map, _map;
    int x, y;
    float bigValue;
    int count;
    public PlayerSignSystem(Contexts ctx) : base(ctx.game)
    {
        playerGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));
        cameraGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera));
    }

    protected override void Execute(List<GameEntity> entities)
    {
        // With several camera entities the last one's boundary is used; with none, the previous
        // values remain.
        foreach (var e in cameraGroup.GetEntities())
        {
            minX = (int)e.cameraBoundary.minX.x;
            maxX = (int)e.cameraBoundary.maxX.x;
            minY = (int)e.cameraBoundary.minY.y;
            maxY = (int)e.cameraBoundary.maxY.y;
        }
        foreach (var e in entities)
        {
            setSign(e);
        }
    }


    protected override bool Filter(GameEntity entity)
    {
        return entity.hasPosition && entity.hasNoHealth && !entity.noHealth.noHealth && entity.hasMove && entity.move.value;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Position, GameMatcher.Player));
    }

    void setSign(GameEntity game)
    {

        map = MapTools.instance.getMapes(game.playerLocation.value, game.position.value);
        if (game.hasPropBig)
        {
            // bigValue scales the marking radius in addPositionToDic; without PropBig it is 1.
            bigValue = game.propBig.pathScale;
        }
        else
        {
            bigValue = 1;
        }
        // When the lookup returns the null cell type, the player is off the map, and the else
        // branch snaps it back to the world position of its last cell.
        if (map.mapType != MapTools.instance.nullMap.mapType)
        {
            // Same cell as last time, so nothing changes until the player enters a new cell.
            if (map.mapPosition == game.playerLocation.value)
            {
                return;
            }
            game.ReplacePlayerLocation(map.mapPosition);
            // A wall cell kills the player, and no trail is marked for it.
            if (map.mapType == MapType.wall && !game.noHealth.noHealth)
            {
                if (!game.noHealth.noHealth)
                {
                    game.ReplaceNoHealth(true);
                }
                // A killer id of -1 means the wall caused the death; a dead player marks and kills
                // nothing more.
                game.ReplaceKillByWho(-1, "wall");
                //墙
                return;
            }
            // Entering a cell of another player's trail kills that trail's owner unless either
            // player is invincible; the loop stops after the first kill.
            if (map.mapType == MapType.sign || map.mapType == MapType.signPath)
            {
                if (map.signID != game.iD.id)
                {
                    foreach (var ele in playerGroup.GetEntities())
                    {
                        if (ele.iD.id == map.signID)
                        {
                            if (ele.noHealth.noHealth == false && game.isInvincible == false&&ele.isInvincible==false)//防止引导重生后又被围死
                            {
                                ele.ReplaceNoHealth(true);
                                ele.ReplaceKillByWho(game.iD.id, game.name.name);
                                game.ReplaceKillCount(game.killCount.value + 1);
                                break;
                            }
                        }
                    }
                }
            }
            // On its own captured land, the player's first entry while alive sets in-home, resets
            // signCount to 0 and records this cell as the end position. No trail is marked here.
            if (map.mapType == MapType.capture || map.mapType == MapType.signPath)
            {
                if (map.captureID == game.iD.id)
                {
                    if (!game.playerInHome.value&&!game.noHealth.noHealth)
                    {

                        game.ReplacePlayerInHome(true);
                        game.ReplaceSignCount(0);
                        game.ReplacePlayerStartEnd(game.playerStartEnd.startMapPosition, map.mapPosition);
                    }
                    return;
                }
            }
            // The first cell after leaving home becomes the start position, and the trail bounding
            // box collapses to this cell before the neighbours widen it.
            if (game.playerInHome.value)
            {
                game.ReplacePlayerInHome(false);
                game.ReplacePlayerStartEnd(map.mapPosition, game.playerStartEnd.endMapPosition);
                game.ReplaceSignBoundary(map.mapPosition, map.mapPosition, map.mapPosition, map.mapPosition);
            }
            // setSignBoundary increases count for each accepted cell, and the total is added to
            // signCount afterwards.
            count = 0;
            x = (int)map.mapPosition.x;
            y = (int)map.mapPosition.y;
            addPositionToDic(game, map, x, y, bigValue);
            _map = MapTools.instance.getMapes(x, y + 1);
            addPositionToDic(game, _map, x, y + 1, bigValue);
            _map = MapTools.instance.getMapes(x, y - 1);
            addPositionToDic(game, _map, x, y - 1, bigValue);

            // Hex neighbours depend on column parity: odd columns take the diagonal cells at y+1,
            // even columns at y-1. For example, (3,5) also checks (4,6), (2,6), (4,5) and (2,5).
            if (x % 2 == 1)
            {
                _map = MapTools.instance.getMapes(x + 1, y + 1);
                addPositionToDic(game, _map, x + 1, y + 1, bigValue);
                _map = MapTools.instance.getMapes(x - 1, y + 1);
                addPositionToDic(game, _map, x - 1, y + 1, bigValue);
                _map = MapTools.instance.getMapes(x + 1, y);
                addPositionToDic(game, _map, x + 1, y, bigValue);
                _map = MapTools.instance.getMapes(x - 1, y);
                addPositionToDic(game, _map, x - 1, y, bigValue);
            }
            else
            {

                _map = MapTools.instance.getMapes(x + 1, y);
                addPositionToDic(game, _map, x + 1, y, bigValue);
                _map = MapTools.instance.getMapes(x - 1, y);
                addPositionToDic(game, _map, x - 1, y, bigValue);

                _map = MapTools.instance.getMapes(x + 1, y - 1);
                addPositionToDic(game, _map, x + 1, y - 1, bigValue);
                _map = MapTools.instance.getMapes(x - 1, y - 1);
                addPositionToDic(game, _map, x - 1, y - 1, bigValue);
            }

            // The component is replaced, not only edited, so Entitas groups and collectors are
            // told of the new count.
            game.signCount.value = game.signCount.value + count;
            game.ReplaceSignCount(game.signCount.value);

        }
        else
        {
            map = MapTools.instance.getMapes(game.playerLocation.value);
            game.ReplacePosition(map.worldPosition);
        }
    }

    /// <summary>
    /// Accepts a cell that is neither the player's trail nor its captured land and whose
    /// getDistance from the player is below hexagonLength * (1 + trailRadius) * bigValue. For
    /// example, length 1, radius 0.5 and bigValue 2 give 3. Every accepted cell reaches
    /// setSignBoundary, whichever branch runs.
    /// </summary>
    void addPositionToDic(GameEntity game, Map map, int x, int y, float bigValue = 1)
    {

        if (map.captureID != game.iD.id
            && map.signID != game.iD.id
            && MapTools.instance.getDistance(game.position.value, map.worldPosition) < (MapSetting.hexagonLength * (1 + game.trailRadius.value) * bigValue))
        {

            if (map.mapType == MapType.originalLand)
            {
                map.mapType = MapType.sign;
                map.signID = game.iD.id;
                // Cells inside the camera boundary start at signScale 0 with a target of 1; cells
                // outside start at 1.
                if (x >= minX && x <= maxX && y >= minY && y <= maxY)
                {
                    map.targetSignScale = 1;
                    map.signScale = 0;
                }
                else
                {
                    map.targetSignScale = 1;
                    map.signScale = 1;
                }
                MapTools.instance.setMapsStatus(x, y, map);
            }
            else if (map.mapType == MapType.capture && map.captureID != game.iD.id)
            {
                map.mapType = MapType.signPath;
                map.signID = game.iD.id;
                if (x >= minX && x <= maxX && y >= minY && y <= maxY)
                {
                    map.targetSignScale = 1;
                    map.signScale = 0;
                }
                else
                {
                    map.targetSignScale = 1;
                    map.signScale = 1;
                }
                MapTools.instance.setMapsStatus(x, y, map);
            }
            else if (map.mapType == MapType.sign || map.mapType == MapType.signPath)
            {
                // The old trail's owner is killed as in setSign, and the cell is re-marked for
                // this player even if invincibility blocked the kill.
                if (map.signID != game.iD.id)
                {
                    foreach (var ele in playerGroup.GetEntities())
                    {
                        if (map.signID == ele.iD.id)
                        {
                            if (ele.noHealth.noHealth == false && game.isInvincible == false&&ele.isInvincible==false)
                            {
                                ele.ReplaceNoHealth(true);
                                ele.ReplaceKillByWho(game.iD.id, game.name.name);
                                game.ReplaceKillCount(game.killCount.value + 1);
                                break;
                            }
                        }
                    }


                    map.signID = game.iD.id;
                    if (x >= minX && x <= maxX && y >= minY && y <= maxY)
                    {
                        map.targetSignScale = 1;
                        map.signScale = 0;
                    }
                    else
                    {
                        map.targetSignScale = 1;
                        map.signScale = 1;
                    }
                    MapTools.instance.setMapsStatus(x, y, map);

                }

            }

            setSignBoundary(game, map.mapPosition);
        }
    }

    /// <summary>
    /// Counts the cell and widens the trail bounding box. Each field stores the whole extreme cell,
    /// so maxX.y is the y of the rightmost cell.
    /// </summary>
    void setSignBoundary(GameEntity player, Vector2 v)
    {
        count++;
        if (v.x > player.signBoundary.maxX.x)
        {
            player.signBoundary.maxX = v;
        }
        if (v.x < player.signBoundary.minX.x)
        {
            player.signBoundary.minX = v;
        }
        if (v.y > player.signBoundary.maxY.y)
        {
            player.signBoundary.maxY = v;
        }
        if (v.y < player.signBoundary.minY.y)
        {
            player.signBoundary.minY = v;
        }
    }
}
