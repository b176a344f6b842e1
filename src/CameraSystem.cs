/*
 * Sets each camera's CameraSize from the local player's held size, or to a fixed death value when
 * that player is flagged noHealth. It reacts to entities that have Player, HoldSize and NoHealth
 * together. While no local player has been seen, it uses each camera's minimum distance instead.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CameraSystem : ReactiveSystem<GameEntity>
{
    IGroup<GameEntity> cameraGroup;

    float camerasize;
    /// <summary>
    /// As in the position system, this flag is only ever set to true and persists across calls.
    /// </summary>
    bool hasMyPlayer;

    public CameraSystem(Contexts ctx) : base(ctx.game)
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

                #region 更改镜头尺寸
                foreach (GameEntity cameraEntity in cameraGroup.GetEntities())
                {
                    if (!playerEntity.noHealth.noHealth)
                    {
                        // Size scales linearly with the held size and is clamped to the camera's
                        // range. With cameraA 2.5, min 8 and max 20, a size of 4 gives 10, and a
                        // size of 10 gives 25, which is cut to 20.
                        camerasize = playerEntity.holdSize.size * cameraEntity.cameraA.value;
                        #region 超出范围限制
                        if (camerasize < cameraEntity.cameraDistance.minValue)
                        {
                            camerasize = cameraEntity.cameraDistance.minValue;
                        }
                        if (camerasize > cameraEntity.cameraDistance.maxValue)
                        {
                            camerasize = cameraEntity.cameraDistance.maxValue;
                        }
                        #endregion
                    }
                    else
                    {
                        camerasize = cameraEntity.cameraDistance.deathValue;
                    }
                    cameraEntity.ReplaceCameraSize(camerasize);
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
                cameraEntity.ReplaceCameraSize(cameraEntity.cameraDistance.minValue);
            }
        }
        #endregion
    }

    protected override bool Filter(GameEntity entity)
    {
        // Passes a living player that has HoldSize, or any entity whose noHealth flag is set;
        // Execute then keeps only the local player's ID.
        return (entity.isPlayer && entity.hasHoldSize && !(entity.hasNoHealth && entity.noHealth.noHealth)) ||
            (entity.hasNoHealth && entity.noHealth.noHealth);
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.HoldSize, GameMatcher.NoHealth));
    }
}
