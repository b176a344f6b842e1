/*
 * Releases the GameObject of each entity flagged Destroy. Pooled ones are despawned back to the
 * "p" pool, and all others are destroyed.
 */
using System.Collections.Generic;
using Entitas;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class DestroyGameObjectSystem : ReactiveSystem<GameEntity>
{
    public DestroyGameObjectSystem(Contexts ctx) : base(ctx.game)
    {

    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity gameEntity in entities)
        {
            if(!gameEntity.isPool)
                Object.Destroy(gameEntity.gameObject.value);
            else if (gameEntity.isPool)
                PoolManager.Pools["p"].Despawn(gameEntity.gameObject.value.transform);
        }
    }

    /// <summary>
    /// DestroySystem reacts to the same flag and destroys the entity, which removes its components.
    /// This system has to run first, or Filter rejects the entity and its GameObject stays in the
    /// scene.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.isDestroy && entity.hasGameObject;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Destroy));
    }
}
