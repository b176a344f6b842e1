/*
 * Kills Battlegrounds players who stand on a gas cell. When a player's Player or PlayerLocation
 * components are set, it reads the map cell at that location, and a gas cell marks the player dead
 * with the gas as killer. The map is read when this system executes, not when the location
 * changed.
 */
using Entitas;
using System.Collections.Generic;

public class GasKillSystem : ReactiveSystem<GameEntity>
{
    public GasKillSystem(Contexts ctx) : base(ctx.game) { }
    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity e in entities)
        {
            // Players already without health are skipped, so a gas kill is not recorded twice.
            if (!e.noHealth.noHealth)
            {
                if (MapTools.instance.getMapes(e.playerLocation.value).mapType == MapType.Gas)
                {
                    e.ReplaceNoHealth(true);
                    e.ReplaceKillByWho(-1, "gas");
                }
            }
        }

    }

    protected override bool Filter(GameEntity entity)
    {
        // Outside Battlegrounds nothing passes the filter, so collected entities are dropped
        // without effect.
        if (GlobalPersistanceData.Instance.CurrentGameModel.Value == GameModel.Battlegrounds)
        {
            return entity.hasPlayerLocation;
        }
        return false;

    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerLocation));
    }
}
