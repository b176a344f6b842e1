/*
 * Collects entities that match KillCount plus Player. For each one that has a position, is alive
 * and is not AI, it invokes GameEvent.evtLianSha with true when the kill count is nonzero and
 * false when it is zero.
 */
using System.Collections.Generic;
using Entitas;

public class LianShaSystem : ReactiveSystem<GameEntity>
{
    public LianShaSystem(Contexts ctx) : base(ctx.game)
    {

    }
    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (e.killCount.value == 0)
            {
                GameEvent.evtLianSha.Invoke(false);
            }
            else
            {
                GameEvent.evtLianSha.Invoke(true);
            }
        }

    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasPosition && entity.hasNoHealth && !entity.noHealth.noHealth && !entity.isAI;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.KillCount, GameMatcher.Player));
    }
}
