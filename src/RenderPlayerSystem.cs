/*
 * Each frame, draws every alive Player whose position is on screen, passing its mesh, material,
 * depth, angle, alpha and scale to Draw.instance. Players flagged HeadTransform first swap in the
 * texture from GetNextHeadTransform and are drawn 1.2 times larger.
 */
using UnityEngine;
using DG.Tweening;
using Entitas;


public class RenderPlayerSystem : IExecuteSystem
{
	IGroup<GameEntity> playerEntites;
	public RenderPlayerSystem(Contexts ctx)
	{
		playerEntites = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));
	}
	public void Execute()
	{
		foreach (var p in playerEntites.GetEntities())
		{
			if (p.hasPosition && MapTools.instance.isInScreen(p.position.value) && !p.noHealth.noHealth)
			{
				if (p.isHeadTransform)
				{
					p.material.value.mainTexture = GameCtrl.instance.GetNextHeadTransform(p.vipSuitIndex.value, p.transformIndex.value).texture;
					// Increments the index after each drawn frame, so the next frame asks for the
					// following head texture.
					p.transformIndex.value++;

					Draw.instance.draw(p.mesh.value, p.position.value, p.material.value, (int)p.depth.value, (int)p.angle.value, p.alpha.value, p.scale.value.x * 1.2f, p.scale.value.y * 1.2f);
				}
				else
				{
					Draw.instance.draw(p.mesh.value, p.position.value, p.material.value, (int)p.depth.value, (int)p.angle.value, p.alpha.value, p.scale.value.x, p.scale.value.y);
				}
			}
		}
	}
}
