/*
 * Recounts the cells a player holds whenever its capture is updated. It scans every cell inside
 * the player's capture bounding box and counts cells of capture or sign-path type whose capture ID
 * equals the player's ID. The total is stored in HoldSize, and only entities that already have
 * HoldSize are recounted.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class HoldSizeSystem : ReactiveSystem<GameEntity>
{
    int size;
    int num;
    Vector2 point;

    Map map;
    public HoldSizeSystem(Contexts ctx) : base(ctx.game) { }
    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity e in entities)
        {
            size = 0;
            // Both bounds are inclusive, so a box from x 2 to 4 and y 1 to 3 scans 9 cells.
            for (int i = (int)e.captureBoundary.minX.x; i <= e.captureBoundary.maxX.x; i++)
            {
                for (int j = (int)e.captureBoundary.minY.y; j <= e.captureBoundary.maxY.y; j++)
                {
                    point = Vector2.right * i + Vector2.up * j;
                    map = MapTools.instance.getMapes(point);
                    if ((map.mapType == MapType.capture || map.mapType == MapType.signPath) && map.captureID == e.iD.id)
                    {
                        size++;
                    }
                }
            }
            e.ReplaceHoldSize(size);
        }

    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasHoldSize;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerUpdateCapture));
    }
}
