/*
 * Keeps every camera entity on the local player's position, and falls back to the map's center
 * while the local player has not been seen. It reacts to entities matching Player and Position,
 * and Filter narrows them to the one whose ID equals MyinfoData.ID.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CameraPositionSystem : ReactiveSystem<GameEntity>
{
    IGroup<GameEntity> cameraGroup;

    /// <summary>
    /// This flag is only ever set to true, so once the local player has been handled, the
    /// map-center fallback below no longer runs.
    /// </summary>
    bool hasMyPlayer;

    public CameraPositionSystem(Contexts ctx) : base(ctx.game)
    {
        this.cameraGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera));
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity playerEntity in entities)
        {
            #region 玩家更新逻辑
            if (playerEntity.iD.id == MyinfoData.ID)
            {
                hasMyPlayer = true;

                #region 镜头跟随玩家坐标
                foreach (GameEntity cameraEntity in cameraGroup.GetEntities())
                {
                    cameraEntity.ReplacePosition(playerEntity.position.value);
                }
                #endregion
            }
            #endregion
        }

        #region 地图更新逻辑
        if (!hasMyPlayer)
        {
            foreach (GameEntity cameraEntity in cameraGroup.GetEntities())
            {
                cameraEntity.ReplacePosition(MapTools.instance.mapCenterWorldPosition);
            }
        }
        #endregion
    }

    /// <summary>
    /// ID is read only after hasID passes, so entities without one are rejected rather than read.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.isPlayer
            && entity.hasPosition
            && entity.hasID && entity.iD.id == MyinfoData.ID;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Position));
    }
}
