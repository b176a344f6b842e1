/*
 * Turns map tiles into walls along a hexagonal ring around the map's centre tile. When an entity
 * gains both Wall and Length, Execute looks up the centre tile and passes these to drawWallFunc:
 * the tile's world and grid positions, MapSetting.hexagonLength and the entity's length value.
 * drawWallFunc works in grid coordinates. It finds the ring's six corner tiles and walks the six
 * edges between them, setting each tile's mapType to wall and passing it to
 * MapTools.instance.setMapsStatus. drawWall steps along hexagon edges in world space instead,
 * sampling points with getMapes and writing through the shared map field.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
public class CreateWallSystem : ReactiveSystem<GameEntity>
{
    IGroup<GameEntity> wallGame;
    Dictionary<Vector2, Map> wallDic;
    Map _map;
    /// <summary>
    /// Scratch tile that drawWall overwrites on every lookup. Its initialiser reads
    /// MapTools.instance.nullMap when the system is constructed, so MapTools.instance has to exist
    /// before this system is created.
    /// </summary>
    Map map = MapTools.instance.nullMap;

    public CreateWallSystem(Contexts ctx) : base(ctx.game)
    {
        wallGame = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Wall));
    }
    /// <summary>
    /// The collector gathers entities as they gain both Wall and Length. Filter checks both again
    /// at Execute time, because an entity can lose a component between collection and execution.
    /// </summary>
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Wall, GameMatcher.Length));
    }
    protected override bool Filter(GameEntity entity)
    {
        return entity.isWall && entity.hasLength;
    }
    /// <summary>
    /// Every collected entity redraws the ring around the same tile, MapTools.instance.mapCenter.
    /// Only its length value changes the result; the entity's own position is never read.
    /// </summary>
    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity game in entities)
        {
            // This local shadows the map field, so drawWall's shared tile is not touched here.
            Map map = MapTools.instance.getMapes(MapTools.instance.mapCenter);
            drawWallFunc(map.worldPosition, map.mapPosition, MapSetting.hexagonLength, game.length.value);
        }
    }
    /// <summary>
    /// length is the hexagon side in world units and mapLength the ring size in tiles. Walls are
    /// placed only when centerMapPosition.x % 2 == 1, which holds for positive odd columns. For an
    /// even or negative column the method returns without changing any tile.
    /// </summary>
    void drawWallFunc(Vector3 centerWorldPosition, Vector2 centerMapPosition, float length, int mapLength)
    {
        bool istriangle = false;
        if (centerMapPosition.x % 2 == 1)
        {
            // The left and right corner tiles sit off = 2/3 of the map length columns away from
            // the centre. For example, mapLength 30 gives off 20, so the corners are at x ± 20.
            // An odd off is rounded up to even (mapLength 32 gives 22): an odd one puts the corners
            // on even columns, where the walks below never land on their end tiles.
            int off = mapLength * 2 / 3;
            off += off % 2;
            // center1 and center2 are the corner tiles off columns to the +x and -x side, on the
            // centre's own row.
            Vector2 center1 = centerMapPosition;
            Vector2 center2 = centerMapPosition;
            center1.x += off;
            center2.x -= off;
            Map center1map = MapTools.instance.getMapes(center1);
            float distance = MapTools.instance.getDistance(centerWorldPosition, center1map.worldPosition);
            // edgeRowsExact is the centre-to-corner world distance in units of two hexagon sides.
            // Subtracting 0.1 before rounding keeps halves from rounding up: 5.0 and 5.05 both
            // give edgeRows 5 with a difference within 0.1, while 5.15 and 5.5 also give 5 but
            // with a larger difference.
            float edgeRowsExact = distance / (MapSetting.hexagonLength * 2);
            int edgeRows = Mathf.RoundToInt(edgeRowsExact - 0.1f);
            Vector2 mapPosition1 = Vector2.zero;
            Vector2 mapPosition2 = Vector2.zero;
            Vector2 mapPosition3 = Vector2.zero;
            Vector2 mapPosition4 = Vector2.zero;

            // When the distance is close to a whole number of rows, the other four corners sit
            // symmetrically at rows -edgeRows and +edgeRows, and istriangle is true. Otherwise the
            // +y corners move one row further out, to edgeRows + 1. mapPosition1 and mapPosition4
            // lie half-way in column towards center1, and mapPosition2 and mapPosition3 towards
            // center2.
            if (Mathf.Abs(edgeRowsExact - edgeRows) <= 0.1f)
            {
                mapPosition1 = centerMapPosition + Vector2.right * (off / 2) - Vector2.up * edgeRows;
                mapPosition2 = centerMapPosition - Vector2.right * (off / 2) - Vector2.up * edgeRows;
                mapPosition3 = centerMapPosition - Vector2.right * (off / 2) + Vector2.up * edgeRows;
                mapPosition4 = centerMapPosition + Vector2.right * (off / 2) + Vector2.up * edgeRows;
                istriangle = true;
            }
            else
            {
                istriangle = false;
                mapPosition1 = centerMapPosition + Vector2.right * (off / 2) - Vector2.up * edgeRows;
                mapPosition2 = centerMapPosition - Vector2.right * (off / 2) - Vector2.up * edgeRows;
                mapPosition3 = centerMapPosition - Vector2.right * (off / 2) + Vector2.up * (edgeRows + 1);
                mapPosition4 = centerMapPosition + Vector2.right * (off / 2) + Vector2.up * (edgeRows + 1);
            }

            // First edge runs from center1 towards mapPosition1, one column in -x per pass. Each
            // pass marks the current tile and the tile one row lower, flagging that lower tile
            // wallSingle with wallAngle 60. Away from the starting column, a third tile one more
            // row lower is marked too. The loop's only exit is landing exactly on mapPosition1.
            Vector2 walkPosition = center1;
            while (true)
            {
                Map map = MapTools.instance.getMapes(walkPosition);
                map.mapType = MapType.wall;
                MapTools.instance.setMapsStatus(map);
                walkPosition.y--;
                map = MapTools.instance.getMapes(walkPosition);
                map.mapType = MapType.wall;
                map.wallSingle = true;
                map.wallAngle = 60;
                MapTools.instance.setMapsStatus(map);
                // With off 20 and the centre at (cx, cy), the wallSingle tiles fall on rows cy-1,
                // cy-1, cy-3, cy-4, cy-6, cy-7 and so on. They reach cy-15 at column cx+10, so
                // this walk stops only when mapPosition1 is (cx+10, cy-15), that is, when edgeRows
                // is 15.
                if (walkPosition == mapPosition1)
                {
                    break;
                }
                // Skipped only on the first pass, because every later pass is on a different
                // column.
                if (walkPosition.x != center1.x)
                {
                    walkPosition.y--;
                    map = MapTools.instance.getMapes(walkPosition);
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                // Odd columns step diagonally to (x-1, y+1) and even ones straight to x-1.
                // Combined with the row drops above, every two columns lower the edge by three
                // rows.
                if (walkPosition.x % 2 == 1)
                {
                    walkPosition.x--;
                    walkPosition.y++;
                }
                else
                {
                    walkPosition.x--;
                }
            }

            // Second edge runs along one row from mapPosition1 to mapPosition2, one column in -x
            // per pass, so mapPosition2 must lie at lower x on that same row.
            walkPosition = mapPosition1;
            while (true)
            {
               
                // Odd columns get one wallSingle tile with wallAngle 0, and even columns two plain
                // tiles: the current row and the one above. The exit is tested only on odd
                // columns, so mapPosition2 must be on an odd column. With off 20 and an odd centre
                // it is cx-10, which is odd.
                if (istriangle)
                {
                  
                    if (walkPosition.x % 2 == 1)
                    {
                        Map map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        map.wallSingle = true;
                        map.wallAngle = 0;
                        MapTools.instance.setMapsStatus(map);
                        if (walkPosition == mapPosition2)
                        {
                            break;
                        }
                        walkPosition.x--;
                    }
                    else
                    {
                        Map map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        walkPosition.y++;
                        map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        walkPosition.y--;
                        walkPosition.x--;
                    }
                }
                else
                {
                    // In the offset case, odd columns get the current tile and the one below, and
                    // even columns a single tile. The exit is tested only on even columns, so
                    // mapPosition2 must sit on an even column. No tile on this edge is flagged
                    // wallSingle.
                    if (walkPosition.x % 2 == 1)
                    {
                        Map map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        walkPosition.y--;
                        map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        walkPosition.y++;
                        walkPosition.x--;
                    }
                    else
                    {
                        Map map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        if (walkPosition == mapPosition2)
                        {
                            break;
                        }
                        walkPosition.x--;
                    }
                }
            }

            // Third edge mirrors the first: from center2 towards mapPosition2 in +x, flagging the
            // lower tile with wallAngle -60. Odd columns step up one row as they move across.
            walkPosition = center2;
            while (true)
            {
                Map map = MapTools.instance.getMapes(walkPosition);
                map.mapType = MapType.wall;
                MapTools.instance.setMapsStatus(map);
                walkPosition.y--;
                map = MapTools.instance.getMapes(walkPosition);
                map.mapType = MapType.wall;
                map.wallSingle = true;
                map.wallAngle = -60;
                MapTools.instance.setMapsStatus(map);
                if (walkPosition == mapPosition2)
                {
                    break;
                }
                if (walkPosition.x != center2.x)
                {
                    walkPosition.y--;
                    map = MapTools.instance.getMapes(walkPosition);
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                if (walkPosition.x % 2 == 1)
                {
                    walkPosition.x++;
                    walkPosition.y++;
                }
                else
                {
                    walkPosition.x++;
                }
            }

            // Fourth edge runs from center2 to mapPosition3, dropping rows in +y instead, with
            // wallAngle -120. Here even columns step back to y-1 and odd columns move straight
            // across, the reverse of the -y walks.
            walkPosition = center2;
            while (true)
            {
                Map map = MapTools.instance.getMapes(walkPosition);
                map.mapType = MapType.wall;
                MapTools.instance.setMapsStatus(map);
                walkPosition.y++;
                map = MapTools.instance.getMapes(walkPosition);
                map.mapType = MapType.wall;
                map.wallSingle = true;
                map.wallAngle = -120;
                MapTools.instance.setMapsStatus(map);
                if (walkPosition == mapPosition3)
                {
                    break;
                }
                if (walkPosition.x != center2.x)
                {
                    walkPosition.y++;
                    map = MapTools.instance.getMapes(walkPosition);
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                if (walkPosition.x % 2 == 1)
                {
                    walkPosition.x++;
                }
                else
                {
                    walkPosition.x++;
                    walkPosition.y--;
                }
            }

            // Fifth edge runs from center1 to mapPosition4 in +y while moving in -x, with
            // wallAngle 120. center1 is marked again as this walk's first tile.
            walkPosition = center1;
            while (true)
            {
                Map map = MapTools.instance.getMapes(walkPosition);
                map.mapType = MapType.wall;
                MapTools.instance.setMapsStatus(map);
                walkPosition.y++;
                map = MapTools.instance.getMapes(walkPosition);
                map.mapType = MapType.wall;
                map.wallSingle = true;
                map.wallAngle = 120;
                MapTools.instance.setMapsStatus(map);
                if (walkPosition == mapPosition4)
                {
                    break;
                }
                if (walkPosition.x != center1.x)
                {
                    walkPosition.y++;
                    map = MapTools.instance.getMapes(walkPosition);
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                if (walkPosition.x % 2 == 1)
                {
                    walkPosition.x--;
                }
                else
                {
                    walkPosition.x--;
                    walkPosition.y--;
                }
            }

            // Sixth edge is the +y row from mapPosition4 to mapPosition3. It is built like the
            // second edge but uses wallAngle 180 on its single tiles, so the same column-parity
            // rule for the end corner applies.
            walkPosition = mapPosition4;
            while (true)
            {
                if (istriangle)
                {
                    if (walkPosition.x % 2 == 1)
                    {
                        Map map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        map.wallSingle = true;
                        map.wallAngle = 180;
                        MapTools.instance.setMapsStatus(map);
                        if (walkPosition == mapPosition3)
                        {
                            break;
                        }
                        walkPosition.x--;

                    }
                    else
                    {
                        Map map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        walkPosition.y++;
                        map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        walkPosition.y--;
                        walkPosition.x--;
                    }
                }
                else
                {
                    if (walkPosition.x % 2 == 1)
                    {
                        Map map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        walkPosition.y--;
                        map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        walkPosition.y++;
                        walkPosition.x--;
                    }
                    else
                    {
                        Map map = MapTools.instance.getMapes(walkPosition);
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                        if (walkPosition == mapPosition3)
                        {
                            break;
                        }
                        walkPosition.x--;
                    }
                }
            }

        }
    }
    /// <summary>
    /// Places walls along hexagon edges in world space. Each loop starts at a corner, center +
    /// length * count * direction, and samples world points with getMapes. A sampled tile becomes a
    /// wall unless its mapType equals nullMap's. Every lookup goes through the map field.
    /// </summary>
    void drawWall(Vector3 center, float length, int count, Mesh mesh, Material mat, int depth, int angle, float alpha, Vector2 scale, GameEntity game)
    {
        // Directions from a hexagon's centre to its six corners, built from MapSetting.sine60;
        // upRightDir, rightDir and downRightDir also serve as edge directions.
        Vector3 upLeftDir = new Vector3(-0.5f, MapSetting.sine60, 0);
        Vector3 upRightDir = new Vector3(0.5f, MapSetting.sine60, 0);
        Vector3 rightDir = new Vector3(1, 0, 0);
        Vector3 downRightDir = new Vector3(0.5f, -MapSetting.sine60, 0);
        Vector3 downLeftDir = new Vector3(-0.5f, -MapSetting.sine60, 0);
        Vector3 leftDir = new Vector3(-1, 0, 0);
        Vector3 start1 = center + length * count * leftDir;
        Vector3 newPoint = Vector3.zero;
        int p = count;
        // Each pass of i from 1 to 3 covers three side lengths. i = 1 marks the start point, and i
        // = 2 marks two points beside the edge. i = 3 marks the point three lengths on, makes it
        // the new start, resets i to 0 and lowers p by 3. For count 9 this runs three passes
        // covering 9 lengths and stops when p reaches 0. For count 4 the second pass only re-marks
        // the new start.
        for (int i = 1; i <= p; i++)
        {
            newPoint = Vector3.zero;
            if (i % 2 == 1)
            {
                if (i == 1)
                {
                    newPoint = start1;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                }
                else if (i == 3)
                {
                    newPoint = start1 + i * length * upRightDir;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                    start1 = newPoint;
                    i -= 3;
                    p = p - 3;
                }
            }
            else
            {
                // halfStart is 1.5 lengths along the edge, and left is perpendicular to upRightDir
                // because their dot product is zero. The two points therefore sit on opposite
                // sides of the edge, level with halfStart.
                Vector3 halfStart = start1 + (i - 0.5f) * length * upRightDir;
                Vector3 left = new Vector3(-MapSetting.sine60, 0.5f, 0);
                newPoint = halfStart + length * MapSetting.sine60 * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                newPoint = Vector3.zero;
                newPoint = halfStart - length * MapSetting.sine60 * left;

                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
            }
        }
        Vector3 start2 = center + length * count * upLeftDir;
        p = count;
        for (int i = 1; i <= p; i++)
        {
            newPoint = Vector3.zero;
            if (i % 2 == 1)
            {
                if (i == 1)
                {
                    newPoint = start2;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                }
                else if (i == 3)
                {
                    // Same stepping along rightDir from the upLeftDir corner; top is vertical, so
                    // the paired points sit directly above and below halfStart.
                    newPoint = start2 + i * length * rightDir;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                    start2 = newPoint;
                    i -= 3;
                    p = p - 3;
                }
            }
            else
            {
                Vector3 halfStart = start2 + (i - 0.5f) * length * rightDir;
                Vector3 top = new Vector3(0, MapSetting.sine60, 0);
                newPoint = halfStart + length * top;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                newPoint = Vector3.zero;
                newPoint = halfStart - length * top;

                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
            }
        }

        // Edge from the upRightDir corner along downRightDir; the offset (-sine60, -0.5) has a
        // zero dot product with downRightDir, so it is perpendicular to the edge.
        Vector3 start3 = center + length * count * upRightDir;
        p = count;
        for (int i = 1; i <= p; i++)
        {
            newPoint = Vector3.zero;
            if (i % 2 == 1)
            {
                if (i == 1)
                {
                    newPoint = start3;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                }
                else if (i == 3)
                {
                    newPoint = start3 + i * length * downRightDir;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                    start3 = newPoint;
                    i -= 3;
                    p = p - 3;
                }
            }
            else
            {
                Vector3 halfStart = start3 + (i - 0.5f) * length * downRightDir;
                Vector3 left = new Vector3(-MapSetting.sine60, -0.5f, 0);
                newPoint = halfStart + length * MapSetting.sine60 * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                newPoint = Vector3.zero;
                newPoint = halfStart - length * MapSetting.sine60 * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
            }
        }
        Vector3 start4 = center + length * count * leftDir;
        p = count;
        for (int i = 1; i <= p; i++)
        {
            newPoint = Vector3.zero;
            if (i % 2 == 1)
            {
                if (i == 1)
                {
                    newPoint = start4;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                }
                else if (i == 3)
                {
                    newPoint = start4 + i * length * downRightDir;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                    start4 = newPoint;
                    i -= 3;
                    p = p - 3;
                }
            }
            else
            {
                Vector3 halfStart = start4 + (i - 0.5f) * length * downRightDir;
                Vector3 left = new Vector3(-MapSetting.sine60, -0.5f, 0);
                newPoint = halfStart + length * MapSetting.sine60 * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                newPoint = Vector3.zero;
                newPoint = halfStart - length * MapSetting.sine60 * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
            }
        }
        // Edge from the downLeftDir corner along rightDir, with vertical paired points as on the
        // upper horizontal edge.
        Vector3 start5 = center + length * count * downLeftDir;
        p = count;
        for (int i = 1; i <= p; i++)
        {
            newPoint = Vector3.zero;
            if (i % 2 == 1)
            {
                if (i == 1)
                {
                    newPoint = start5;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                }
                else if (i == 3)
                {
                    newPoint = start5 + i * length * rightDir;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                    start5 = newPoint;
                    i -= 3;
                    p = p - 3;
                }
            }
            else
            {
                Vector3 halfStart = start5 + (i - 0.5f) * length * rightDir;
                Vector3 left = new Vector3(0, MapSetting.sine60, 0);
                newPoint = halfStart + length * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                newPoint = Vector3.zero;
                newPoint = halfStart - length * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
            }
        }

        // Edge from the downRightDir corner along upRightDir, using the same perpendicular offset
        // as the first loop.
        Vector3 start6 = center + length * count * downRightDir;
        p = count;
        for (int i = 1; i <= p; i++)
        {
            newPoint = Vector3.zero;
            if (i % 2 == 1)
            {
                if (i == 1)
                {
                    newPoint = start6;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                }
                else if (i == 3)
                {
                    newPoint = start6 + i * length * upRightDir;
                    map = MapTools.instance.getMapes(newPoint);
                    if (map.mapType != MapTools.instance.nullMap.mapType)
                    {
                        map.mapType = MapType.wall;
                        MapTools.instance.setMapsStatus(map);
                    }
                    start6 = newPoint;
                    i -= 3;
                    p = p - 3;
                }
            }
            else
            {
                Vector3 halfStart = start6 + (i - 0.5f) * length * upRightDir;
                Vector3 left = new Vector3(-MapSetting.sine60, 0.5f, 0);
                newPoint = halfStart + length * MapSetting.sine60 * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
                newPoint = Vector3.zero;
                newPoint = halfStart - length * MapSetting.sine60 * left;
                map = MapTools.instance.getMapes(newPoint);
                if (map.mapType != MapTools.instance.nullMap.mapType)
                {
                    map.mapType = MapType.wall;
                    MapTools.instance.setMapsStatus(map);
                }
            }
        }
    }
}
