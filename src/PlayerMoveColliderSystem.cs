/*
 * Copies each collected entity's Position onto its GameObject transform, with z fixed at 1.5, and
 * rotates it about z to face its Direction. Entities are collected when they match Position,
 * GameObject and Direction, and are skipped while noHealth is true.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;
using Model;


public class PlayerMoveColliderSystem : ReactiveSystem<GameEntity>
{
    Vector3 position;
    public PlayerMoveColliderSystem(Contexts ctx) : base(ctx.game)
    {

    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if(e.noHealth.noHealth==false){
            position = e.position.value;
            position.z = 1.5f;
            e.gameObject.value.transform.position = position;
            e.gameObject.value.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -VectorAngle(Vector2.up, e.direction.dirc)));
            }
        }
    }
     float VectorAngle(Vector2 from, Vector2 to)
    {
        float angle;
        Vector3 cross = Vector3.Cross(from, to);
        angle = Vector2.Angle(from, to);
        // Vector2.Angle is unsigned, so the sign of the cross product's z picks the side. From up
        // to right, cross.z is -1 and 90 is returned, which Execute negates into a -90 degree z
        // rotation.
        return cross.z > 0 ? -angle : angle;
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasPosition && entity.hasGameObject;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Position, GameMatcher.GameObject, GameMatcher.Direction));
    }
}
