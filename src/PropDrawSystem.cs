/*
 * Submits each prop to Draw.instance every frame with its mesh, position, material, depth, angle,
 * alpha and scale, truncating depth and angle to int. Each prop needs all of those components.
 */
using Entitas;
using UnityEngine;

/// <summary>
/// Prop draw system.
/// </summary>
public class PropDrawSystem : IExecuteSystem
{

	IGroup<GameEntity> propsGroup;

	public PropDrawSystem(Contexts ctx)
	{
		propsGroup = ctx.game.GetGroup(
			GameMatcher.AllOf(GameMatcher.Prop));
	}

	public void Execute()
	{
		foreach (var entity in propsGroup.GetEntities())
		{
			Draw.instance.draw(entity.mesh.value, entity.position.value, entity.material.value,
				(int)entity.depth.value, (int)entity.angle.value, entity.alpha.value, entity.scale.value.x, entity.scale.value.y);
		}
	}
}
