/*
 * Each frame, while the game is running, ready and not reviving, advances every moving, alive
 * player by direction times speed times Time.deltaTime. For example, direction (1,0) and speed 4
 * over 0.02 s move it 0.08 units along x.
 */
using UnityEngine;
using Entitas;
using Model;


public class PlayerMoveSystem : IExecuteSystem
{
    IGroup<GameEntity> players;
    public PlayerMoveSystem(Contexts ctx)
    {
        players = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Direction, GameMatcher.Position));
    }

    public void Execute()
    {
        if (GameCtrl.gameStatus && GameCtrl.instance.ready &&!GameCtrl.inReviving)
        {
            foreach (var p in players.GetEntities())
            {
                if (p.move.value && !p.noHealth.noHealth)
                {
                    p.ReplacePosition(p.position.value + p.direction.dirc * p.speed.speed * Time.deltaTime);
                }
            }
        }
    }
}
