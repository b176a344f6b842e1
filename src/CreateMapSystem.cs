/*
 * Each frame, draws every background-map entity as a grid of tiles spaced by its scale, and draws
 * only the tiles MapTools reports as on screen.
 */
using UnityEngine;
using Entitas;

public class CreateMapSystem : IInitializeSystem, IExecuteSystem {
	private IGroup<GameEntity> backGroundMap;
	Vector3 position = Vector3.zero;
	public CreateMapSystem(Contexts ctx)
	{
		backGroundMap = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.MapBackGround));
	}

	public void Initialize()
	{
	}

	public void Execute()
	{
		foreach(var entity in backGroundMap.GetEntities()){
			// Integer division sets the tile counts. wight 80 and height 90 give 10 columns by 10
			// rows, and a size below 8 or 9 draws nothing.
			for(int i=0;i<entity.mapSize.wight/8;i++)
			{
				for(int j=0;j<entity.mapSize.height/9;j++)
				{
					position.x = i*entity.scale.value.x;
					position.y = j*entity.scale.value.y;
					position.z = 0;
					if(MapTools.instance.isInScreenMap(position))
					{
						Draw.instance.draw(entity.mesh.value,position,entity.material.value,(int)entity.depth.value,(int)entity.angle.value,entity.alpha.value,entity.scale.value.x,entity.scale.value.y);
					}
				}
			}

		}
	}
}
