/*
 * Applies and removes the SpeedUp bonus through ReplaceSpeed. Adding PropSpeedUp triggers the add
 * branch once, and PropTickSystem replaces the component only at zero holdOnTime, which triggers
 * the subtract branch and removal. Example: speed 5 with addSpeed 2 becomes 7, then returns to 5
 * at expiry.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Prop speed up system.
/// </summary>
public class PropSpeedUpSystem : ReactiveSystem<GameEntity>
{

    private Contexts ctx;

    public PropSpeedUpSystem(Contexts ctx) : base(ctx.game)
    {
		this.ctx = ctx;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity playerEntity in entities)
        {
            if ( playerEntity.propSpeedUp.holdOnTime >0 )
            {
                playerEntity.ReplaceSpeed(playerEntity.propSpeedUp.addSpeed+playerEntity.speed.speed);
            }
            else
            {
				// At expiry addSpeed has been re-read from config by PropTickSystem's replace.
				playerEntity.ReplaceSpeed(playerEntity.speed.speed- playerEntity.propSpeedUp.addSpeed);
                playerEntity.RemovePropSpeedUp();
                playerEntity.ReplacePropType(PropType.None);
            }
        };
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasPropSpeedUp;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player,GameMatcher.PropSpeedUp));
    }
}
