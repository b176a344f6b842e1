/*
 * Returns the game objects of entities flagged both Pool and Destroy to the pool named "p",
 * reacting when an entity gains both flags.
 */
using Entitas;
using PathologicalGames;
using UnityEngine;
using System.Collections.Generic;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Flag component with no data; together with Destroy it marks an entity for despawning.
/// </summary>
[Game]
public class PoolComponent:IComponent{

}


public class PoolSystem : ReactiveSystem<GameEntity> {

    Contexts ctx;
    public PoolSystem (Contexts ctx) : base (ctx.game) {
        this.ctx = ctx;
    }

    protected override void Execute (List<GameEntity> entities) {
        foreach (var item in entities) {
            if (item.hasGameObject)
                PoolManager.Pools["p"].Despawn (item.gameObject.value.transform);
        }
    }

    protected override bool Filter (GameEntity entity) {
        return entity.isPool&&entity.isDestroy;
    }

    protected override ICollector<GameEntity> GetTrigger (IContext<GameEntity> context) {
        return context.CreateCollector (GameMatcher.AllOf(GameMatcher.Pool,GameMatcher.Destroy));
    }
}
