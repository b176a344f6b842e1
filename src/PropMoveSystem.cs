/*
 * While the game is running, ready and not reviving, moves each prop whose move flag is set by
 * direction times speed times Time.deltaTime, so distance per second does not depend on frame
 * rate.
 */
using Entitas;
using UnityEngine;

/// <summary>
/// Prop move system.
/// </summary>
public class PropMoveSystem : IExecuteSystem
{

	IGroup<GameEntity> props;

	public PropMoveSystem(Contexts ctx)
	{
		props = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Prop, GameMatcher.Direction, GameMatcher.Position));
	}

	public void Execute()
	{
		if (GameCtrl.gameStatus && GameCtrl.instance.ready && !GameCtrl.inReviving)
		{
			foreach (var entity in props.GetEntities())
			{
				if (entity.move.value)
				{
					entity.ReplacePosition(entity.position.value + entity.direction.dirc * entity.speed.speed * Time.deltaTime);
				}
			}
		}
	}
}
