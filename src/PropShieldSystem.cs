/*
 * Ends the shield effect. PropTickSystem replaces PropShield only when holdOnTime hits zero, so
 * this system mostly sees that zero, then removes the component and resets PropType to None. While
 * time remains it only logs an error-level message.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Prop shield system.
/// </summary>
public class PropShieldSystem : ReactiveSystem<GameEntity>
{

	private Contexts ctx;

	public PropShieldSystem(Contexts ctx) : base(ctx.game)
	{
		this.ctx = ctx;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity playerEntity in entities)
		{
			if (playerEntity.propShield.holdOnTime > 0)
			{
				Debug.LogError("护盾技能中");
			}
			else
			{
				Debug.LogError("护盾技能结束");
				playerEntity.RemovePropShield();
                playerEntity.ReplacePropType(PropType.None);
            }
		};
	}

	protected override bool Filter(GameEntity entity)
	{
		return entity.hasPropShield;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PropShield));
	}
}
