/*
 * Recomputes, for each collected player, which captured and sign-path cells are still connected to
 * the player's anchor cell, and releases the rest. Execute clears a per-cell status array over the
 * player's previous capture bounds plus a one-cell ring. It then flood-fills from the anchor
 * through the six hex neighbours of each cell, marking owned cells with 1. A rescan of the same
 * range counts marked cells, rebuilds the bounds around them and turns unmarked owned cells back
 * into unowned types. The status array, stack and cursor fields are shared by all players in one
 * call, so each player's pass clears them first.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;


public class PlayerOccupationSystem : ReactiveSystem<GameEntity> {

    /// <summary>
    /// One entry per map cell, indexed by MapTools.instance.getMapsIndex. A value of 1 means the
    /// current player's fill reached the cell.
    /// </summary>
    private int[] status;
	private Vector2 point;
	private Vector2 _point;
	private int index;
	private Map map;
	private int count;
	

	/// <summary>
	/// Timestamp for the phase timings logged while AIActionCtrl.instance.isOccupation is false.
	/// Each log prints the seconds since the previous one.
	/// </summary>
	private float time;

	private float time1;

	/// <summary>
	/// Holds Map cells whose neighbours are still to be examined. It is created on the first
	/// Execute.
	/// </summary>
	private Stack stack;

	private List<int> _list = new List<int>();

    public PlayerOccupationSystem(Contexts ctx) : base(ctx.game) {
		// One-element placeholder that Execute replaces once its length differs from the map
		// length.
		status = new int[1];
	}

    protected override void Execute(List<GameEntity> entities) {

		// Reallocating on a length change keeps every getMapsIndex result in range, and the new
		// array starts all zero.
		if (status.Length != MapTools.instance.length) {
            status = new int[MapTools.instance.length];
        }

        if (stack == null) {
            stack = new Stack();
        }

		// With occupation switched off, nothing is recomputed and hold sizes stay as they are.
		if (!AIActionCtrl.instance.occupation) {
            return;
        }

		if (!AIActionCtrl.instance.isOccupation) {
			time = Time.realtimeSinceStartup;
		}
		foreach (var item in entities) {


			// Players holding no cells are skipped entirely. Their bounds and cells are not
			// rescanned.
			if (item.holdSize.size <= 0) {
				continue;
			}

			count = 0;
			_list.Clear();

			stack.Clear();

			item.playerOccupation.value.Clear();

			// The bounds are read before ReplaceCaptureBoundary collapses them, so the clear and
			// the final scan cover the previous area plus one ring. Example: minX 3 and maxX 8
			// give columns 2 through 9.
			var minx = (int)item.captureBoundary.minX.x;
			var maxx = (int)item.captureBoundary.maxX.x;
			var miny = (int)item.captureBoundary.minY.y;
			var maxy = (int)item.captureBoundary.maxY.y;

			// Cells inside the previous bounds and the ring around them that the scan below reads
			// are reset, so no mark of a player handled before stays.
			for (int i = minx - 1; i <= maxx + 1; i++) {
                for (int j = miny - 1; j <= maxy + 1; j++) {
                    point = Vector2.right * i + Vector2.up * j;
					index = MapTools.instance.getMapsIndex(point);
					status[index] = 0;
                }
            }

			if (item.playerInHome.value) {
				point = item.playerLocation.value;
			} else {
				point = item.playerStartEnd.startMapPosition;
			}

			if (!AIActionCtrl.instance.isOccupation) {
            	Debug.LogError("1 -> " + (Time.realtimeSinceStartup - time));
            	time = Time.realtimeSinceStartup;
				time1 = time;
			}

			map = MapTools.instance.getMapes(point);

			// Collapsing all four bounds onto the start point lets the final scan grow them only
			// around cells reached in this pass.
			item.ReplaceCaptureBoundary(point, point, point, point);

			stack.Push(map);

			while (stack.Count() > 0) {
				map = stack.Pop();
				point = map.mapPosition;
				index = map.mapID;

				// The popped cell itself is tested too, so the start cell gets marked if it is
				// owned. On its second pop, only its neighbours are examined again.
				if (status[index] != 1) {
					if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
						if (map.captureID == item.iD.id) {
							status[index] = 1;
							stack.Push(map);
						}
					}
				}


                // A neighbour is marked before it is pushed, so it enters the stack at most once
                // this way, and the loop ends when the connected owned region is exhausted.
                _point = WillCaptureSystem.getNearPosition(point, Direction.up);
				map = MapTools.instance.getMapes(_point);
				index = MapTools.instance.getMapsIndex(_point);
				if (status[index] != 1) {
					if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
						if (map.captureID == item.iD.id) {
							status[index] = 1;
							stack.Push(map);
						}
					}
				}

                _point = WillCaptureSystem.getNearPosition(point, Direction.rightUp);
				map = MapTools.instance.getMapes(_point);
				index = MapTools.instance.getMapsIndex(_point);
				if (status[index] != 1) {
					if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
						if (map.captureID == item.iD.id) {
							status[index] = 1;
							stack.Push(map);
						}
					}
				}


                _point = WillCaptureSystem.getNearPosition(point, Direction.rightDown);
				map = MapTools.instance.getMapes(_point);
				index = MapTools.instance.getMapsIndex(_point);
				if (status[index] != 1) {
					if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
						if (map.captureID == item.iD.id) {
							status[index] = 1;
							stack.Push(map);
						}
					}
				}

                _point = WillCaptureSystem.getNearPosition(point, Direction.down);
				map = MapTools.instance.getMapes(_point);
				index = MapTools.instance.getMapsIndex(_point);
				if (status[index] != 1) {
					if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
						if (map.captureID == item.iD.id) {
							status[index] = 1;
							stack.Push(map);
						}
					}
				}


                _point = WillCaptureSystem.getNearPosition(point, Direction.leftDown);
				map = MapTools.instance.getMapes(_point);
				index = MapTools.instance.getMapsIndex(_point);
				if (status[index] != 1) {
					if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
						if (map.captureID == item.iD.id) {
							status[index] = 1;
							stack.Push(map);
						}
					}
				}


                _point = WillCaptureSystem.getNearPosition(point, Direction.leftUp);
				map = MapTools.instance.getMapes(_point);
				index = MapTools.instance.getMapsIndex(_point);
				if (status[index] != 1) {
					if (map.mapType == MapType.capture || map.mapType == MapType.signPath) {
						if (map.captureID == item.iD.id) {
							status[index] = 1;
							stack.Push(map);
						}
					}
				}
			}


			if (!AIActionCtrl.instance.isOccupation) {
				Debug.LogError("2 -> " + (Time.realtimeSinceStartup - time));
				time = Time.realtimeSinceStartup;
			}


			// Only the old bounds plus the ring are examined. Owned cells outside that area are
			// neither counted nor released.
			for (int i = minx - 1; i <= maxx + 1; i++) {
				for (int j = miny - 1; j <= maxy + 1; j++) {
					point = Vector2.right * i + Vector2.up * j;
					map = MapTools.instance.getMapes(point);
					index = MapTools.instance.getMapsIndex(point);
					if (status[index] == 1) {
						count ++;

						// The comparisons use >= and <=, so a later cell on the same extreme
						// column or row replaces the stored position.
						if (point.x >= item.captureBoundary.maxX.x) {
							item.captureBoundary.maxX = point;
						}

						if (point.x <= item.captureBoundary.minX.x) {
							item.captureBoundary.minX = point;
						}

						if (point.y >= item.captureBoundary.maxY.y) {
							item.captureBoundary.maxY = point;
						}

						if (point.y <= item.captureBoundary.minY.y) {
							item.captureBoundary.minY = point;
						}
					} else {
						// Owned cells the fill did not reach are released: signPath falls back to
						// sign, capture to baseMap, both get captureID 0, and setMapsStatus writes
						// the change back.
						if (map.mapType == MapType.signPath && map.captureID == item.iD.id) {
							map.mapType = MapType.sign;
							map.captureID = 0;
							MapTools.instance.setMapsStatus(map);
						} else if (map.mapType == MapType.capture && map.captureID == item.iD.id) {
							map.mapType = MapType.baseMap;
							map.captureID = 0;
							MapTools.instance.setMapsStatus(map);
						}
					}
				}
			}

			if (!AIActionCtrl.instance.isOccupation) {
				Debug.LogError("3 -> " + (Time.realtimeSinceStartup - time));
				time = Time.realtimeSinceStartup;
			}
			// The hold size becomes the number of connected owned cells found in the scanned area.
			item.ReplaceHoldSize(count);

		}
    }


	private bool istrue = true;
	/// <summary>
	/// Returns true only when map's position is in dic, map is not in list, and map is a capture
	/// cell owned by id. Sign-path cells give false, and the result is also left in istrue.
	/// </summary>
	private bool getTrue(int id, List<Vector2> dic, Map map, List<Map> list) {

		if (dic.Contains(map.mapPosition) && !list.Contains(map)) {
			if (map.mapType == MapType.capture && map.captureID == id) {
				istrue = true;
			} else {
				istrue = false;
			}
		} else {
			istrue = false;
		}

		return istrue;
	}

	/// <summary>
	/// Same test as the list overload, with position membership checked by dictionary key.
	/// </summary>
	private bool getTrue(int id, Dictionary<Vector2, Map> dic, Map map, List<Map> list) {

		if (dic.ContainsKey(map.mapPosition) && !list.Contains(map)) {
			if (map.mapType == MapType.capture && map.captureID == id) {
				istrue = true;
			} else {
				istrue = false;
			}
		} else {
			istrue = false;
		}

		return istrue;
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
