/*
 * Counts down each invincible player's cooldown by one per frame and clears the Invincible flag
 * when it reaches zero. Clearing the flag also drops the entity from the group.
 */
using Entitas;
using UnityEngine;

public class InvincibleSystem : IExecuteSystem
{
    IGroup<GameEntity> playerEntites;
    public InvincibleSystem(Contexts ctx)
    {
        playerEntites = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Invincible));
    }
    public void Execute()
    {
        foreach (GameEntity e in playerEntites.GetEntities())
        {
            if (e.isInvincible)
            {
                int countdown = e.invicibleCD.value;
                // The flag clears one frame after the count reaches zero, so a value of 2 lasts 3
                // frames.
                if (countdown > 0)
                {
                    countdown--;
                    e.ReplaceInvicibleCD(countdown);
                }
                else
                {
                    e.isInvincible = false;
                }
            }
        }
    }
}
