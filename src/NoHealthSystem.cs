/*
 * Handles a player's death once that Player's NoHealth is true and it also has
 * PlayerOccupationOther. Novice entities go through GameCtrl.ReseSign and ResetCapture with the
 * empty map, get a zero HoldSize and are marked for destruction. Every other dead player stops
 * moving. The local player then has video-demo prop boosts undone and death analytics and feedback
 * sent, and a delayed switch to the game-over screen is raised. Any other player goes through the
 * same ReseSign, ResetCapture and HoldSize reset. Kills made by the local player are credited
 * last.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using System.Globalization;
using Entitas;
using UnityEngine;

public class NoHealthSystem : ReactiveSystem<GameEntity>
{
    public NoHealthSystem(Contexts ctx) : base(ctx.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {


            // continue makes novices skip every later step, including kill credit.
            if (e.isNovice)
            {
                GameCtrl.ReseSign(e, MapTools.instance.nullMap, true);
                GameCtrl.ResetCapture(e, false, MapTools.instance.nullMap);
                e.ReplaceHoldSize(0);
                e.isDestroy = true;
                continue;
            }

            // Stops steering, since JoystickMoveCtrl only writes NextDirection while move.value is
            // true.
            e.ReplaceMove(false);


            if (e.iD.id == MyinfoData.ID)
            {
                GameCtrl.curDemoType = VideoDemoType.None;
                // Prop boosts are undone only while the video demo flag is set; each undo reverses
                // the stored amount and clears the prop type.
                if (e.isVideoDemo)
                {
                    e.isVideoDemo = false;
                    e.isPropTimeUsed = false;
                    if (e.hasPropSpeedUp)
                    {
                        Debug.LogError("speedup prop");
                        // Subtracts the stored addSpeed, so a speed of 8 with addSpeed 3 becomes
                        // 5.
                        e.ReplaceSpeed(e.speed.speed - e.propSpeedUp.addSpeed);
                        e.RemovePropSpeedUp();
                        e.ReplacePropType(PropType.None);
                    }

                    if (e.hasPropBig)
                    {
                        Debug.LogError("big prop");
                        // Divides by the stored factors, so a scale of 1.5 with headScale 1.5
                        // becomes 1.
                        e.ReplaceScale(e.scale.value / e.propBig.headScale);
                        e.ReplaceTrailRadius(e.trailRadius.value / e.propBig.pathScale);
                        e.RemovePropBig();
                        e.ReplacePropType(PropType.None);
                    }
                }

                // killerID -1 marks a death with no killer, which the reason event below logs as a
                // wall death.
                if (e.killByWho.killerID == -1)
                    FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("be");
                else
                    FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ba");

                GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "dead_reason", e.killByWho.killerID == -1 ? "Wall" : "AI");
                GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "dead_position", e.position.ToString());
                float killSize = (float)System.Math.Round(e.holdSize.size / MapSetting.maxCount * 100f, 2);
                GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "dead_areasize", killSize.ToString());


                VibratorCtrl.instance.playVibrator();
                MasterAudio.PlaySound3DAtVector3AndForget("Died", new Vector3(), GlobalPersistanceData.Instance.AudioValue.Value);
                // The configured delay is parsed with the invariant culture, as the data writes
                // it with a dot.
                GameEvent.evtGameCtrlDelay.Invoke(GameStatusType.gotoGameOverUI, float.Parse(MyinfoData.getCameraTimeOfDeathConfigure().TimeOfDeath, CultureInfo.InvariantCulture), e.holdSize.size, e);


            }
            else
            {
                // Only non-local players are reset here; the local branch above makes no ReseSign
                // or ResetCapture call.
                GameCtrl.ReseSign(e, MapTools.instance.nullMap, true);
                GameCtrl.ResetCapture(e, false, MapTools.instance.nullMap);
                e.ReplaceHoldSize(0);
            }


            // Runs for any dead non-novice player whose killer is the local player; a victim at
            // rank 1 also fires the killking task.
            if (e.killByWho.killerID == MyinfoData.ID)
            {
                GA_Ctrl.GA_EVENT_GAME_FLOW("GameFlow", "kill", "kill");
                MasterAudio.PlaySound3DAtVector3AndForget("Kill", new Vector3(), GlobalPersistanceData.Instance.AudioValue.Value);
                VibratorCtrl.instance.playVibrator();
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("bc");
                if (e.rank.rank == 1)
                {
                    GameEvent.evtTaskCtrl.Invoke(TaskType.killking, 1);
                }
            }

        }
    }


    protected override bool Filter(GameEntity entity)
    {
        // Checked again when the system runs, so a NoHealth that is replaced with false is
        // collected but skipped.
        return entity.isPlayer && entity.noHealth.noHealth && entity.hasPlayerOccupationOther;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth));
    }
}
