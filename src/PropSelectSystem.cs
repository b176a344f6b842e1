/*
 * Starts or refreshes a prop effect on a player whenever its PropType component is added or
 * replaced. Each type reads its config and converts the hold time from seconds to frames. It then
 * either adds the effect component, which triggers that effect's reactive system, or overwrites
 * holdOnTime in place, which raises no event, so the effect is not applied twice. For the local
 * player it also sends an analytics event and, except for Shield, plays a sound; PropType None
 * does nothing.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using DarkTonic.MasterAudio;
using UniRx;
using System.Globalization;

/// <summary>
/// Prop select system.
/// </summary>
public class PropSelectSystem : ReactiveSystem<GameEntity>
{

	private Contexts ctx;

	public PropSelectSystem(Contexts ctx) : base(ctx.game)
	{
		this.ctx = ctx;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity playerEntity in entities)
		{
			switch (playerEntity.propType.type)
			{
				case PropType.None:

					break;
				case PropType.SpeedUp:
					SpeedUpPropConfigure speedUpConfigure = MyinfoData.getSpeedUpPropConfigure(1);
					string speedUptimer = speedUpConfigure.holdTime;

					if (playerEntity.isPropTimeUsed)
					{
						// When isPropTimeUsed is set, a fixed 20-second hold replaces the
						// configured one, and clearing the flag limits that to one pickup.
						speedUptimer = "20";
						playerEntity.isPropTimeUsed = false;
					}

					if (playerEntity.hasPropSpeedUp)
					{
						// Frames are seconds times FPS, e.g. "5" at 30 FPS gives 150; int.Parse
						// throws on a non-integer string.
						playerEntity.propSpeedUp.holdOnTime = int.Parse(speedUptimer) * (int)FPSCtrl.FPS;
					}
					else
					{
						// Adding the component triggers PropSpeedUpSystem, which applies the speed
						// bonus once.
						playerEntity.AddPropSpeedUp(int.Parse(speedUptimer) * (int)FPSCtrl.FPS, float.Parse(speedUpConfigure.speed, CultureInfo.InvariantCulture));
					}

					if (playerEntity.iD.id == MyinfoData.ID)
					{
						// Sound and analytics happen only for the player whose ID matches the
						// local one.
						MasterAudio.PlaySound3DAtVector3AndForget("SpeedUp", Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value, null, 0f, null);
						GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow","Prop", playerEntity.propType.type.ToString());
					}

					break;
				case PropType.Shield:
					ShieldPropConfigure shieldConfigure = MyinfoData.getShieldPropConfigure(1);
					// Shield has no time override, so a refresh just resets the countdown.
					if (!playerEntity.hasPropShield)
					{
						playerEntity.AddPropShield(int.Parse(shieldConfigure.holdTime) * (int)FPSCtrl.FPS, true);
					}
					else
					{
						playerEntity.propShield.holdOnTime = int.Parse(shieldConfigure.holdTime) * (int)FPSCtrl.FPS;
					}

                    if (playerEntity.iD.id == MyinfoData.ID)
                    {
						GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "Prop", playerEntity.propType.type.ToString());
					}

					break;
				case PropType.Bigger:
					BigerPropConfigure bigConfigure = MyinfoData.getBigerPropConfigure(1);

					string bigtimer = bigConfigure.holdTime;

					if (playerEntity.isPropTimeUsed)
					{
						bigtimer = "20";
						playerEntity.isPropTimeUsed = false;
					}

					if (playerEntity.hasPropBig)
					{
						playerEntity.propBig.holdOnTime = int.Parse(bigtimer) * (int)FPSCtrl.FPS;
					}
					else
					{
						// headScale and pathScale are fixed when the component is added, and a
						// refresh keeps them.
						playerEntity.AddPropBig(int.Parse(bigtimer) * (int)FPSCtrl.FPS, float.Parse(bigConfigure.headScale, CultureInfo.InvariantCulture), float.Parse(bigConfigure.pathScale, CultureInfo.InvariantCulture));
					}

					if (playerEntity.iD.id == MyinfoData.ID)
					{
						MasterAudio.PlaySound3DAtVector3AndForget("Bigger", Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value, null, 0f, null);
						GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "Prop", playerEntity.propType.type.ToString());
					}

					break;
				case PropType.SpeedDown:

					SpeedDownPropConfigure speedDownConfigure = MyinfoData.getSpeedDownPropConfigure(1);

					if (playerEntity.hasPropSpeedDown)
					{
						playerEntity.propSpeedDown.holdOnTime = int.Parse(speedDownConfigure.holdTime) * (int)FPSCtrl.FPS;
					}
					else
					{
						// Starts with an empty list of affected players, which PropSpeedDownSystem
						// fills.
						playerEntity.AddPropSpeedDown(int.Parse(speedDownConfigure.holdTime) * (int)FPSCtrl.FPS, float.Parse(speedDownConfigure.speedDown, CultureInfo.InvariantCulture), float.Parse(speedDownConfigure.radius, CultureInfo.InvariantCulture), new List<GameEntity>());
					}

					if (playerEntity.iD.id == MyinfoData.ID)
					{
						MasterAudio.PlaySound3DAtVector3AndForget("SpeedDown", Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value, null, 0f, null);
                        GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "Prop", playerEntity.propType.type.ToString());
					}
					break;
				default:
					break;
			}
		};
	}

	protected override bool Filter(GameEntity entity)
	{
		// Every collected entity is handled; None and unlisted types fall through the switch.
		return true;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PropType));
	}
}
