/*
 * Gives each prop whose AI countdown has reached zero or below a new random heading and restarts
 * its countdown from its tick length; the system runs when a Prop entity's AICurrentTick is added
 * or replaced.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
public class ChangePropDircSystem : ReactiveSystem<GameEntity> {
    Contexts ctx;
    public ChangePropDircSystem (Contexts ctx) : base (ctx.game) {
        this.ctx = ctx;
    }
    Vector2 newDirection;
    protected override void Execute (List<GameEntity> entities) {
        foreach (var item in entities) {
            newDirection=GetRandomDirection ();
            item.ReplaceNextDirection(newDirection);
            // Restarting the countdown replaces AICurrentTick, which collects the entity again,
            // but the filter drops it while the value is positive.
            item.ReplaceAICurrentTick(item.aITick.value);
        }
    }
    private Vector2 GetRandomDirection () {
		Vector2 dir = Vector2.up;

        dir = Random.insideUnitCircle.normalized;
		return dir;
	}
    protected override bool	Filter(GameEntity entity){
        if(!entity.hasAICurrentTick){
            return false;
        }
        return entity.aICurrentTick.value <= 0;
    }
    protected override ICollector<GameEntity> GetTrigger (IContext<GameEntity> context) {
        return context.CreateCollector (GameMatcher.AllOf(GameMatcher.Prop,GameMatcher.AICurrentTick));
    }
}
