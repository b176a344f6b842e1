/*
 * Slows other players within a radius of the holder while the speed-down effect lasts.
 * PropTickSystem replaces PropSpeedDown every frame, so Execute re-scans each frame: it restores
 * players that left the sphere and slows those newly inside. otherEntites tracks whom this holder
 * has touched, and InPropSpeedDown marks a player as already slowed so the penalty is not
 * subtracted twice. At expiry every listed player still marked gets its speed back.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Prop speed down system.
/// </summary>
public class PropSpeedDownSystem : ReactiveSystem<GameEntity>
{

	private Contexts ctx;

	Collider[] cols;
	public PropSpeedDownSystem(Contexts ctx) : base(ctx.game)
	{
		this.ctx = ctx;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity playerEntity in entities)
		{
			if (!playerEntity.hasPropSpeedDown)
			{
				continue;
			}
			if (playerEntity.propSpeedDown.holdOnTime > 0)
			{
				// The sphere test uses the holder's GameObject position and the configured radius,
				// on player layers only.
				cols = Physics.OverlapSphere(playerEntity.gameObject.value.transform.position, playerEntity.propSpeedDown.radius, LayerCtrl.instance.PlayerMask);

				for (int i = 0; i < cols.Length; i++)
				{
					// Drops players still inside from the list, leaving only those that left the
					// sphere.
					if (playerEntity.propSpeedDown.otherEntites.Contains(cols[i].gameObject.GetEntity()))
					{
						playerEntity.propSpeedDown.otherEntites.Remove(cols[i].gameObject.GetEntity());
					}
				}

				for (int i = 0; i < playerEntity.propSpeedDown.otherEntites.Count; i++)
				{
					if (playerEntity.propSpeedDown.otherEntites[i].hasInPropSpeedDown)
					{
						playerEntity.propSpeedDown.otherEntites[i].speed.speed += playerEntity.propSpeedDown.downSpeed;
						playerEntity.propSpeedDown.otherEntites[i].RemoveInPropSpeedDown();
					}

					playerEntity.propSpeedDown.otherEntites.Remove(playerEntity.propSpeedDown.otherEntites[i]);
					// Removing shifts the next item into i, so i-- keeps the index at 0 until the
					// list is empty.
					i--;
				}

				for (int i = 0; i < cols.Length; i++)
				{
					// The holder's own collider lies inside its sphere and is skipped.
					if (cols[i].gameObject.GetEntity().iD.id == playerEntity.iD.id)
					{
						continue;
					}

					if (!cols[i].gameObject.GetEntity().hasInPropSpeedDown)
					{
						cols[i].gameObject.GetEntity().AddInPropSpeedDown(playerEntity);
						// E.g. speed 5 with downSpeed 1 gives 4, and the restore above adds 1 back
						// to reach 5; direct field edits raise no events.
						cols[i].gameObject.GetEntity().speed.speed -= playerEntity.propSpeedDown.downSpeed;
					}
					if (!playerEntity.propSpeedDown.otherEntites.Contains(cols[i].gameObject.GetEntity()))
					{
						playerEntity.propSpeedDown.otherEntites.Add(cols[i].gameObject.GetEntity());
					}
				}
			}
			else
			{
				for (int i = 0; i < playerEntity.propSpeedDown.otherEntites.Count; i++)
				{
					if (playerEntity.propSpeedDown.otherEntites[i].hasInPropSpeedDown)
					{
						playerEntity.propSpeedDown.otherEntites[i].speed.speed += playerEntity.propSpeedDown.downSpeed;
						playerEntity.propSpeedDown.otherEntites[i].RemoveInPropSpeedDown();
					}
				}
				playerEntity.RemovePropSpeedDown();
                playerEntity.ReplacePropType(PropType.None);
            }
		};
	}

	protected override bool Filter(GameEntity entity)
	{
		return entity.hasPropSpeedDown;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PropSpeedDown));
	}
}
