/*
 * Each frame, while AIActionCtrl.instance.isWall is set, draws every entity that has Wall and
 * WallCapture. For each captured tile that MapTools.instance.isInScreen accepts, it draws the
 * entity's mesh at that tile's world position through Draw.instance, with the entity's material,
 * depth, angle, alpha and scale.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class DrawWallSystem : IInitializeSystem, IExecuteSystem
{
    IGroup<GameEntity> wallGroup;
    Map map;
    Vector3 worldPosition;
    bool istrue = true;
    public DrawWallSystem(Contexts ctx) 
    {
        wallGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Wall, GameMatcher.WallCapture));
    }
    public void Initialize()
    {     

    }
   public void Execute()
    {
        if (!AIActionCtrl.instance.isWall)
        {
            return;
        }
        foreach (GameEntity game in wallGroup.GetEntities())
        {
            // Entities with an empty capture dictionary are skipped; depth and angle are cast to
            // int before the draw call.
            if (game.hasWallCapture && game.wallCapture.value.Count > 0)
            {
                foreach (KeyValuePair<Vector2, Map> s in game.wallCapture.value)
                {
                    if (MapTools.instance.isInScreen(s.Value.worldPosition))
                    {
                        Draw.instance.draw(game.mesh.value,s.Value.worldPosition,game.material.value, (int)game.depth.value, (int)game.angle.value, game.alpha.value, game.scale.value.x, game.scale.value.y);
                    }
                }
            }
        }
    }
}
