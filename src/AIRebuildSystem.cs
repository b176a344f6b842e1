/*
 * Handles Player entities tagged with AIRebuild that are AI. In Battlegrounds mode they are marked
 * for destruction; in any other mode GameCtrl gets a random position for them, keyed by their id.
 * The mode is kept in a field that the CurrentGameModel subscription updates.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UniRx;

public class AIRebuildSystem : ReactiveSystem<GameEntity>
{

    bool battle;
    public AIRebuildSystem(Contexts ctx) : base(ctx.game)
    {
        // The subscription keeps battle in step with every change of game model.
        GlobalPersistanceData.Instance.CurrentGameModel.Subscribe(x =>
        {
            if (x == GameModel.Battlegrounds)
            {
                battle = true;
            }
            else
            {
                battle = false;
            }
        });
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (battle)
                e.isDestroy = true;
            else
                GameCtrl.instance.getRandomPosition(e.iD.id + "_x", e.iD.id);//玩家AI死了 unity无障碍区域.并且给对应ID
        }


    }
    protected override bool Filter(GameEntity entity)
    {
        return entity.isAI;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(
                GameMatcher.AllOf(GameMatcher.AIRebuild, GameMatcher.Player));
    }
}
