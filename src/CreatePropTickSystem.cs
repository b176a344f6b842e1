/*
 * Counts down AICurrentTick by one per frame on prop creators and on props, only while the game is
 * running, ready and not reviving. The decrement edits the value in place and raises no events;
 * once the tick is at zero, ReplaceAICurrentTick(0) runs every frame, and that replace is what
 * wakes reactive systems such as CreatePropSystem.
 */
using Entitas;
using UnityEngine;

/// <summary>
/// Create prop tick system.
/// </summary>
public class CreatePropTickSystem : IExecuteSystem
{
    private Contexts ctx;
    IGroup<GameEntity> propCreater; IGroup<GameEntity> prop; int createtick; int proptick;
    public CreatePropTickSystem(Contexts ctx)
    {
        this.ctx = ctx;
        propCreater = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.CreateProp, GameMatcher.AICurrentTick));
        prop = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Prop, GameMatcher.AICurrentTick));
    }
    public void Execute()
    {
        if (GameCtrl.gameStatus && GameCtrl.instance.ready && !GameCtrl.inReviving)
        {
            foreach (var entity in propCreater.GetEntities())
            {
                // E.g. a tick of 60 reaches 0 after 60 frames, and the next frame takes the
                // replace branch.
                if (entity.aICurrentTick.value > 0)
                {
                    entity.aICurrentTick.value--;
                }
                else
                {
                    entity.ReplaceAICurrentTick(0);
                }
            }
            foreach (var entity in prop.GetEntities())
            {
                if (entity.aICurrentTick.value > 0)
                {
                    entity.aICurrentTick.value--;
                }
                else
                {
                    entity.ReplaceAICurrentTick(0);
                }
            }
        }
    }
}
