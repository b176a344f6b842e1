/*
 * Recomputes each collected player's territory on a hex grid, releases owned cells no longer
 * connected to the player's anchor, and marks the player dead when it holds nothing or its anchor
 * is not its own. Execute first reads the camera bounds. For each player it then pre-marks owned
 * cells as 1 in the old bounds plus a ring, fills the connected 1 cells to 2 from the anchor, and
 * counts the 2 cells into the hold size and new bounds while resetting the remaining 1 cells.
 * getStartPosition chooses the anchor. reFill and reFillArea repeat this work on mapStatus,
 * confined to the old bounds. The bound and cursor fields are shared, so reFill sets minX through
 * maxY before reFillArea reads them.
 */
using System.Collections.Generic;
using System.Collections;
using Entitas;
using UnityEngine;


public class PlayerOccupationSystem1 : ReactiveSystem<GameEntity> {

    /// <summary>
    /// Per-cell state for reFill and reFillArea: 0 is not owned, 1 is owned by the player, 2 is
    /// reached by the fill.
    /// </summary>
    private int[,] mapStatus;
    /// <summary>
    /// Same coding as mapStatus, used by Execute and indexed as [x, y].
    /// </summary>
    private int[,] status;
	private Vector2 point;
	private Vector2 _point;
	private int index;
	private Map map;
	private int count;

	private float time;
	private float time1;

	private Stack stack;
	/// <summary>
	/// Point stack for both fills. It is created on first use and cleared before each fill.
	/// </summary>
	private PointStack stack1;

	/// <summary>
	/// Camera bounds in cell coordinates, taken from the last camera entity enumerated. They decide
	/// whether a released cell fades out or is cleared at once.
	/// </summary>
	private int MinXCamera;
	private int MaxXCamera;
	private int MinYCamera;
	private int MaxYCamera;

	/// <summary>
	/// Old capture bounds of the player being processed. reFillArea reads them to confine its fill.
	/// </summary>
	private int minX;
	private int maxX;
	private int minY;
	private int maxY;

	private IGroup<GameEntity> cameraGroup;
	private IGroup<GameEntity> playerGroup;

	private Point pt;

	private bool istrue = true;

    /// <summary>
    /// The starting sizes are placeholders that Execute replaces with maxX by maxY arrays. Both
    /// groups are live, so entities added later appear in them.
    /// </summary>
    public PlayerOccupationSystem1(Contexts ctx) : base(ctx.game) {
		status = new int[100, 100];
        mapStatus = new int[1, 1];

		cameraGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera));

		playerGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));
	}

    protected override void Execute(List<GameEntity> entities) {

		if (status.Length != MapTools.instance.maxX) {
			status = new int[MapTools.instance.maxX, MapTools.instance.maxY];
		}

		if (mapStatus.Length != MapTools.instance.maxX) {
			mapStatus = new int[MapTools.instance.maxX, MapTools.instance.maxY];
		}

        if (stack1 == null) {
            stack1 = new PointStack();
        }

        // This runs before the occupation check, so the camera bounds stay current even while
        // occupation is off. With no camera entity, the previous values remain.
        foreach (var c in cameraGroup.GetEntities()) {
			MinXCamera = (int)c.cameraBoundary.minX.x;
			MaxXCamera = (int)c.cameraBoundary.maxX.x;
			MinYCamera = (int)c.cameraBoundary.minY.y;
			MaxYCamera = (int)c.cameraBoundary.maxY.y;
        }

		if (!AIActionCtrl.instance.occupation) {
            return;
        }

		foreach (var item in entities) {


			// A player holding no cells is marked dead once, and noHealth stops this from
			// repeating. The player whose id equals playerOccupationOther is credited with the
			// kill, and that field is reset to 0.
			if (item.holdSize.size <= 0 && !item.noHealth.noHealth) {
				item.ReplaceNoHealth(true);

				foreach (var other in playerGroup.GetEntities()) {
					if (other.iD.id == item.playerOccupationOther.value) {
						item.ReplaceKillByWho(other.iD.id, other.name.name);
						other.ReplaceKillCount(other.killCount.value + 1);
						item.playerOccupationOther.value = 0;
					}
				}
				continue;
			}

			count = 0;
			item.playerOccupation.value.Clear();

			minX = (int)item.captureBoundary.minX.x;
			maxX = (int)item.captureBoundary.maxX.x;
			minY = (int)item.captureBoundary.minY.y;
			maxY = (int)item.captureBoundary.maxY.y;

			// Cells inside the old bounds and the ring around them that the scan below reads are
			// reset, and pre-marked 1 when they are owned by this player, so no mark of a player
			// handled before stays. The flood fill later upgrades the reachable ones to 2.
			for (int i = minX - 1; i <= maxX + 1; i++) {
                for (int j = minY - 1; j <= maxY + 1; j++) {
                    map = MapTools.instance.getMapes(i, j);
					status[i, j] = 0;
					if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
						if (map.captureID == item.iD.id) {
							status[i, j] = 1;
						}
					}
                }
            }

			// At home the anchor is the current location. Otherwise getStartPosition looks for an
			// owned neighbour of the start position.
			if (item.playerInHome.value) {
				point = item.playerLocation.value;
			} else {
				point = getStartPosition(item.playerStartEnd.startMapPosition, item);
			}

			map = MapTools.instance.getMapes(point);
			// An anchor that is not this player's capture or signPath cell marks the player dead,
			// with the same kill crediting as above. The fill still runs but only expands from
			// cells marked 1.
			if (!((map.mapType == MapType.capture || map.mapType == MapType.signPath) && map.captureID == item.iD.id)) {
				if (!item.noHealth.noHealth) {
					item.ReplaceNoHealth(true);

					foreach (var other in playerGroup.GetEntities()) {
						if (other.iD.id == item.playerOccupationOther.value) {
							item.ReplaceKillByWho(other.iD.id, other.name.name);
							other.ReplaceKillCount(other.killCount.value + 1);
							item.playerOccupationOther.value = 0;
							break;
						}
					}
				}
			}

			// Collapsing the bounds onto the anchor lets the final scan rebuild them only from
			// cells the fill reached.
			item.ReplaceCaptureBoundary(point, point, point, point);

			stack1.Clear();
			stack1.Push(new Point((int)point.x, (int)point.y));

			while (stack1.Count() > 0) {
				pt = stack1.Pop();
				var x = pt.x;
				var y = pt.y;

				// Only cells marked 1 expand, and each becomes 2 before its neighbours are pushed.
				// So every cell expands at most once even though neighbours are pushed unchecked.
				if (status[x, y] == 1) {
					status[x, y] = 2;
					stack1.Push(new Point(x, y + 1));
					stack1.Push(new Point(x, y - 1));

					// Odd and even columns are offset by half a cell, so the side neighbours
					// differ. For (3,5) the pushes are (3,6), (3,4), (4,6), (2,6), (4,5), (2,5).
					// For (4,5) they are (4,6), (4,4), (5,5), (3,5), (5,4), (3,4).
					if (x % 2 == 1) {
						stack1.Push(new Point(x + 1, y + 1));
						stack1.Push(new Point(x - 1, y + 1));
						stack1.Push(new Point(x + 1, y));
						stack1.Push(new Point(x - 1, y));
					} else {
						stack1.Push(new Point(x + 1, y));
						stack1.Push(new Point(x - 1, y));
						stack1.Push(new Point(x + 1, y - 1));
						stack1.Push(new Point(x - 1, y - 1));
					}
				}
			}


			for (int i = minX - 1; i <= maxX + 1; i++) {
				for (int j = minY - 1; j <= maxY + 1; j++) {
					if (status[i, j] == 2) {
						count ++;

						// Only the matching component of each bound vector changes, so the other
						// component keeps the anchor's value.
						if (i >= item.captureBoundary.maxX.x) {
							item.captureBoundary.maxX.x = i;
						}

						if (i <= item.captureBoundary.minX.x) {
							item.captureBoundary.minX.x = i;
						}

						if (j >= item.captureBoundary.maxY.y) {
							item.captureBoundary.maxY.y = j;
						}

						if (j <= item.captureBoundary.minY.y) {
							item.captureBoundary.minY.y = j;
						}
					} else if (status[i, j] == 1) {
						map = MapTools.instance.getMapes(i, j);
						// Inside the camera view, only the target scale drops to 0 and
						// lastCaptureID records this player. Outside the view, the current scale
						// is zeroed too and lastCaptureID is cleared.
						if (i >= MinXCamera && i <= MaxXCamera && j >= MinYCamera && j <= MaxYCamera) {
							map.targetCaptureScale = 0;
							map.lastCaptureID = item.iD.id;
						} else {
							map.targetCaptureScale = 0;
							map.captureScale = 0;
							map.lastCaptureID = 0;
						}

						// The type reverts from signPath to sign or from capture to baseMap, and
						// setMapsStatus writes the cell back in every case.
						if (map.mapType == MapType.signPath && map.captureID == item.iD.id) {
							map.mapType = MapType.sign;
							map.captureID = 0;
						} else if (map.mapType == MapType.capture && map.captureID == item.iD.id) {
							map.mapType = MapType.baseMap;
							map.captureID = 0;
						}
						MapTools.instance.setMapsStatus(i, j, map);
					}
				}
			}
			// The hold size is the number of cells the fill reached within the scanned range.
			item.ReplaceHoldSize(count);
		}
    }

	/// <summary>
	/// Returns the first neighbour that is a capture or signPath cell owned by item, checking in
	/// the order up, rightUp, rightDown, down, leftUp, leftDown. Returns point unchanged when none
	/// qualifies. Overwrites the shared _point and map fields.
	/// </summary>
	private Vector2 getStartPosition(Vector2 point, GameEntity item) {
		_point = WillCaptureSystem.getNearPosition(point, Direction.up);
		map = MapTools.instance.getMapes(_point);
		if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
			if (map.captureID == item.iD.id) {
				return _point;
			}
		}

		_point = WillCaptureSystem.getNearPosition(point, Direction.rightUp);
		map = MapTools.instance.getMapes(_point);
		if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
			if (map.captureID == item.iD.id) {
				return _point;
			}
		}

		_point = WillCaptureSystem.getNearPosition(point, Direction.rightDown);
		map = MapTools.instance.getMapes(_point);
		if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
			if (map.captureID == item.iD.id) {
				return _point;
			}
		}


		_point = WillCaptureSystem.getNearPosition(point, Direction.down);
		map = MapTools.instance.getMapes(_point);
		if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
			if (map.captureID == item.iD.id) {
				return _point;
			}
		}


		_point = WillCaptureSystem.getNearPosition(point, Direction.leftUp);
		map = MapTools.instance.getMapes(_point);
		if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
			if (map.captureID == item.iD.id) {
				return _point;
			}
		}


		_point = WillCaptureSystem.getNearPosition(point, Direction.leftDown);
		map = MapTools.instance.getMapes(_point);
		if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
			if (map.captureID == item.iD.id) {
				return _point;
			}
		}

		return point;
	}

	/// <summary>
	/// Repeats Execute's pass for one player against mapStatus, limited to the old bounds without
	/// the extra ring. A foreign anchor only sets noHealth here, with no kill credit.
	/// </summary>
	private void reFill(GameEntity game) {

		minX = (int)game.captureBoundary.minX.x;
		maxX = (int)game.captureBoundary.maxX.x;
		minY = (int)game.captureBoundary.minY.y;
		maxY = (int)game.captureBoundary.maxY.y;

		for (int i = minX; i <= maxX; i++) {
			for (int j = minY; j <= maxY; j++) {
				map = MapTools.instance.getMapes(i, j);
				mapStatus[i, j] = 0;
				if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
					if (map.captureID == game.iD.id) {
						mapStatus[i, j] = 1;
					}
				}
			}
		}

		if (game.playerInHome.value) {
			point = game.playerLocation.value;
		} else {
			point = getStartPosition(game.playerStartEnd.startMapPosition, game);
		}


		map = MapTools.instance.getMapes(point);
		if (!((map.mapType == MapType.capture || map.mapType == MapType.signPath) && map.captureID == game.iD.id)) {
			game.ReplaceNoHealth(true);
		}

		game.ReplaceCaptureBoundary(point, point, point, point);

		// reFillArea confines itself to minX through maxY, so those fields must be assigned above
		// before this call.
		reFillArea(game, (int)point.x, (int)point.y);

		for (int i = minX; i <= maxX; i++) {
			for (int j = minY; j <= maxY; j++) {
				if (mapStatus[i, j] == 2) {
					count ++;

					if (point.x >= game.captureBoundary.maxX.x) {
						game.captureBoundary.maxX = point;
					}

					if (point.x <= game.captureBoundary.minX.x) {
						game.captureBoundary.minX = point;
					}

					if (point.y >= game.captureBoundary.maxY.y) {
						game.captureBoundary.maxY = point;
					}

					if (point.y <= game.captureBoundary.minY.y) {
						game.captureBoundary.minY = point;
					}
				} else if (mapStatus[i, j] == 1) {
					map = MapTools.instance.getMapes(i, j);
					// The camera test here uses the cell's stored mapPosition rather than the loop
					// indices.
					if (map.mapPosition.x >= MinXCamera && map.mapPosition.x <= MaxXCamera && map.mapPosition.y >= MinYCamera && map.mapPosition.y <= MaxYCamera) {
						map.targetCaptureScale = 0;
						map.lastCaptureID = game.iD.id;
					} else {
						map.targetCaptureScale = 0;
						map.captureScale = 0;
						map.lastCaptureID = 0;
					}

					if (map.mapType == MapType.signPath && map.captureID == game.iD.id) {
						map.mapType = MapType.sign;
						map.captureID = 0;
					} else if (map.mapType == MapType.capture && map.captureID == game.iD.id) {
						map.mapType = MapType.baseMap;
						map.captureID = 0;
					}
					MapTools.instance.setMapsStatus(i, j, map);
				}
			}
		}
		game.ReplaceHoldSize(count);
	}

	/// <summary>
	/// Same hex fill as Execute, but a cell expands only when it lies inside the map, inside
	/// minX..maxX and minY..maxY, and is marked 1. The bounds are tested before mapStatus is
	/// indexed, so pushed points outside those limits are dropped without an out-of-range access.
	/// </summary>
	private void reFillArea(GameEntity game, int initialX, int initialY) {

		stack1.Clear();
		stack1.Push(new Point(initialX, initialY));

		while (stack1.Count() > 0) {
			pt = stack1.Pop();
			var x = pt.x;
			var y = pt.y;
			if (x >= 0 && y >= 0 && x < MapTools.instance.maxX && y < MapTools.instance.maxY && x >= minX && x <= maxX && y >= minY && y <= maxY && mapStatus[x, y] == 1) {
				mapStatus[x, y] = 2;
				stack1.Push(new Point(x, y + 1));
				stack1.Push(new Point(x, y - 1));

				if (x % 2 == 1) {
					stack1.Push(new Point(x + 1, y + 1));
					stack1.Push(new Point(x - 1, y + 1));
					stack1.Push(new Point(x + 1, y));
					stack1.Push(new Point(x - 1, y));
				} else {
					stack1.Push(new Point(x + 1, y));
					stack1.Push(new Point(x - 1, y));
					stack1.Push(new Point(x + 1, y - 1));
					stack1.Push(new Point(x - 1, y - 1));
				}
			}
		}
	}

    protected override bool Filter(GameEntity entity) {
        return true;
    }

    /// <summary>
    /// Execute receives entities collected from the Player and PlayerOccupation match, and Filter
    /// passes every one of them through.
    /// </summary>
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerOccupation));
    }
}
