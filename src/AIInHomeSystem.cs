/*
 * Marks AI player entities as being at home. Entities matching Player, AI and PlayerInHome are
 * collected, and those whose PlayerInHome value is true get their AI action set to inHome.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;


public class AIInHomeSystem : ReactiveSystem<GameEntity>
{
    public AIInHomeSystem(Contexts ctx) : base(ctx.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            e.ReplaceAIAction(AIActionType.inHome);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Matching alone does not mean the flag is true, so entities whose value is false are
        // dropped here.
        return entity.playerInHome.value;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(
             GameMatcher.AllOf(GameMatcher.Player, GameMatcher.AI, GameMatcher.PlayerInHome));
    }
}
