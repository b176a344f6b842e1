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
                int temp = e.invicibleCD.value;
                if (temp > 0)
                {
                    temp--;
                    e.ReplaceInvicibleCD(temp);
                }
                else
                {
                    e.isInvincible = false;
                }
            }
        }
    }
}
