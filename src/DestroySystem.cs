/*
 * Destroys each game entity that is flagged Destroy.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DestroySystem : ReactiveSystem<GameEntity>
{
    public DestroySystem(Contexts ctx) : base(ctx.game)
    {

    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity gameEntity in entities)
        {
            // Any system that still needs the entity's components, such as DestroyGameObjectSystem
            // reading its GameObject, has to run before this one.
            gameEntity.Destroy();
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isDestroy;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Destroy));
    }
}
