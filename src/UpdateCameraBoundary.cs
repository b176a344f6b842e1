/*
 * Keeps the camera entity's CameraBoundary, in map cell coordinates, in step with the view
 * whenever a PlayerLocation or CameraSize changes. setCameraBoundary turns the visible world size
 * into column and row half-spans and offsets a centre cell by them, clamped to plus or minus maxX
 * and maxY. The centre is the local player's cell, matched by MyinfoData.ID, or the map centre
 * when that player has no location. PlayerSignSystem reads the result.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Entitas;

[Game]
public class UpdateCameraBoundary : ReactiveSystem<GameEntity>
{
	IGroup<GameEntity> playerGroup;
	IGroup<GameEntity> cameraGroup;
	Camera camera;
	bool hasMyPlayer;
	Vector2 screenPoint;
	Vector3 minX;
	Vector3 maxX;
	Vector3 minY;
	Vector3 maxY;
	Vector3 viewSize;
	Vector2 mapPosition;
	Vector2 zeroPoint;
	Vector3 vZero;
	public UpdateCameraBoundary(Contexts ctx) : base(ctx.game)
	{
		cameraGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera));
		camera = Camera.main;
		playerGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));
	}

	protected override void Execute(List<GameEntity> entities)
	{
		// Camera.main can be null when the system is built, so it is fetched again here.
		if (camera == null)
		{
			camera = Camera.main;
		}
		// Every camera entity is updated once per collected entity, so with several collected, the
		// last one processed decides the boundary.
		foreach (var c in cameraGroup.GetEntities())
		{
			foreach (var e in entities)
			{
				//控制摄像机的
				if (e.isCamera)
				{
					// A CameraSize change recentres on the local player's cell; if no player with
					// that ID has a location, the map centre is used.
					hasMyPlayer = false;
					foreach (var p in playerGroup.GetEntities())
					{
						if (p.iD.id == MyinfoData.ID && p.hasPlayerLocation)
						{
							hasMyPlayer = true;
							setCameraBoundary(c, MapTools.instance.getMapes(p.playerLocation.value));

						}
					}
					if (!hasMyPlayer)
					{
						setCameraBoundary(c, MapTools.instance.getMapes(MapTools.instance.mapCenter));
					}



				}
				else
				{
					// Otherwise, the collected entity's own location is the centre; Filter admits
					// only the local player or entities with CameraSize.
					setCameraBoundary(c, MapTools.instance.getMapes(e.playerLocation.value));
				}
			}
		}
	}

	protected override bool Filter(GameEntity entity)
	{
		return (entity.isPlayer && entity.hasPlayerLocation && entity.iD.id == MyinfoData.ID) || entity.hasCameraSize;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.AnyOf(GameMatcher.PlayerLocation, GameMatcher.CameraSize));
	}
	/// <summary>
	/// 设置边界
	/// </summary>
	/// <param name="cameraEntity"></param>
	void setCameraBoundary(GameEntity cameraEntity, Map map)
	{
		// viewSize becomes the visible world width and height: the difference between the world points of
		// the top-right and bottom-left screen corners.
		screenPoint = Vector2.right * Screen.width + Vector2.up * Screen.height;
		zeroPoint = Vector2.zero;
		viewSize = camera.ScreenToWorldPoint(screenPoint);
		vZero = camera.ScreenToWorldPoint(zeroPoint);
		viewSize = viewSize - vZero;
		mapPosition = map.mapPosition;
		// Half-width in columns: columns are 1.5 hex lengths apart, hence the * 2 / 3. E.g.
		// viewSize.x=30, length 1 gives round(10) = 10 columns each side.
		mapPosition.x = mapPosition.x - Mathf.RoundToInt((viewSize.x / 2) / MapSetting.hexagonLength * 2 / 3);
		// Clamping keeps the boundary inside -maxX..maxX near the map edge; maxX and both y bounds
		// are clamped the same way.
		if (mapPosition.x <= -MapTools.instance.maxX)
		{
			mapPosition.x = -MapTools.instance.maxX;
		}

		minX = mapPosition;
		mapPosition = map.mapPosition;
		mapPosition.x = mapPosition.x + Mathf.RoundToInt((viewSize.x / 2) / MapSetting.hexagonLength * 2 / 3);
		if (mapPosition.x >= MapTools.instance.maxX)
		{
			mapPosition.x = MapTools.instance.maxX;
		}

		maxX = mapPosition;

		mapPosition = map.mapPosition;
		// Row half-span is half the visible height over hexagonLength * sine60, halved again and
		// rounded. For example, viewSize.y=20, length 1 and sine60 0.866 give 10 / 0.866 / 2 ≈
		// 5.77, so 6 rows each side.
		mapPosition.y = mapPosition.y - Mathf.RoundToInt((viewSize.y / 2) / (MapSetting.hexagonLength * MapSetting.sine60) / 2);
		if (mapPosition.y <= -MapTools.instance.maxY)
		{
			mapPosition.y = -MapTools.instance.maxY;
		}

		minY = mapPosition;
		mapPosition = map.mapPosition;
		mapPosition.y = mapPosition.y + Mathf.RoundToInt((viewSize.y / 2) / (MapSetting.hexagonLength * MapSetting.sine60) / 2);
		if (mapPosition.y >= MapTools.instance.maxY)
		{
			mapPosition.y = MapTools.instance.maxY;
		}

		maxY = mapPosition;
		cameraEntity.ReplaceCameraBoundary(minX, maxX, minY, maxY);
	}
}
