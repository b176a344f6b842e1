/*
 * Advances every prop by direction times speed divided by FPS on each call, e.g. speed 3 at 30 FPS
 * moves 0.1 units, with no game-state check.
 */
using Entitas;
using UnityEngine;

/// <summary>
/// Prop direction system.
/// </summary>
public class PropDirectionSystem : IExecuteSystem
{

	IGroup<GameEntity> prop;

	public PropDirectionSystem(Contexts ctx)
	{
		prop = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Prop));
	}

	public void Execute()
	{
		foreach (var entity in prop.GetEntities())
		{
			entity.ReplacePosition(entity.position.value + entity.direction.dirc * entity.speed.speed * 1 / FPSCtrl.FPS);
		}
	}

}
