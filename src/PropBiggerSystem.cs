/*
 * Applies and later undoes the Bigger effect. Adding PropBig triggers the multiply branch, while
 * PropTickSystem decrements holdOnTime silently and replaces the component only at zero, which
 * triggers the divide branch. Example: scale 1 with headScale 1.5 becomes 1.5, then returns to 1
 * on expiry.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Prop bigger system.
/// </summary>
public class PropBiggerSystem : ReactiveSystem<GameEntity>
{

	private Contexts ctx;

	public PropBiggerSystem(Contexts ctx) : base(ctx.game)
	{
		this.ctx = ctx;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity playerEntity in entities)
		{
			if (playerEntity.propBig.holdOnTime > 0)
			{
				playerEntity.ReplaceScale(playerEntity.scale.value * playerEntity.propBig.headScale);
				playerEntity.ReplaceTrailRadius(playerEntity.trailRadius.value * playerEntity.propBig.pathScale);
			}
			else
			{
				playerEntity.ReplaceScale(playerEntity.scale.value / playerEntity.propBig.headScale);
				playerEntity.ReplaceTrailRadius(playerEntity.trailRadius.value / playerEntity.propBig.pathScale);
				// Removing the component ends collection, so the undo runs once, and None marks
				// the player as holding no prop.
				playerEntity.RemovePropBig();
                playerEntity.ReplacePropType(PropType.None);
            }
		};
	}

	protected override bool Filter(GameEntity entity)
	{
		return entity.hasPropBig;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PropBig));
	}
}
