/*
 * Applies requested headings to players. The collector queues a Player entity whenever it gains or
 * replaces NextDirection. Execute then copies nextDirc into Direction. Filter skips entities that
 * lack either component when the system runs, such as ones changed after being collected.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class NextDirectionSystem : ReactiveSystem<GameEntity>
{
    private readonly GameContext gamectx;
    public NextDirectionSystem(Contexts ctx) : base(ctx.game)
    {
        gamectx = ctx.game;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var p in entities)
        {
            p.ReplaceDirection(p.nextDirection.nextDirc);
        }
    }
    protected override bool Filter(GameEntity entity)
    {
        return entity.hasNextDirection && entity.hasDirection;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NextDirection));
    }
}
