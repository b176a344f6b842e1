/*
 * Keeps the hexagonal tile grid of a match and answers spatial questions about it. initMap builds
 * mapes, indexed [column, row] with odd columns half a tile higher, and mirrors each tile into
 * mapDic. Later code reads tiles through getMapes or getMap and writes changes back through
 * setMapesStatus. The bounds tests (inWall, isInScreen) and the spawn checks (IsAvaliablePosition,
 * testThisMapPosition) feed getRandomPosition, while setGasMapLength turns a hexagonal ring of
 * tiles into Gas and reports the sign and capture IDs it covered. Several lookups return the
 * shared nullMap sentinel on a miss, and most of them need initMapRotine to have finished first.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using System.Globalization;

/// <summary>
/// Maps工具类
/// 可以得到两个位置之间距离；
/// 通过小地图位置返回大地图地图块类
///
/// </summary>
public class MapTools : MonoBehaviour
{
    //单例
    static MapTools _instance;   //单例
    /// <summary>
    /// Creates a GameObject named Maptools with this component on first read and fills nullMap with
    /// sentinel values: IDs of -1, mapID -1000, zero positions and mapType 0. Later checks compare
    /// against nullMap.mapType, so a real tile whose type is also 0 is treated as missing.
    /// </summary>
    public static MapTools instance
    {
        get
        {
            // Unity's overloaded null check is also true once the component's object has been
            // destroyed, so a fresh one is built in that case.
            if ( _instance == null )
            {
                GameObject go = new GameObject ();
                _instance = go.AddComponent<MapTools>();
                go.name = "Maptools";
                _instance.nullMap.captureID = -1;
                _instance.nullMap.signID = -1;
                _instance.nullMap.mapID = -1000;
                _instance.nullMap.mapPosition = Vector2.zero;
                _instance.nullMap.worldPosition = Vector3.zero;
                _instance.nullMap.mapType = 0;
            }

            return _instance;
        }
    }
    /**********************测试**************************/
    public Dictionary<Vector2, Map> mapDic = new Dictionary<Vector2,Map>();

    /// <summary>
    /// Keyed by grid coordinate. The first tile stored for a coordinate wins, and a later tile with
    /// the same mapPosition is rejected with false.
    /// </summary>
    public bool addMapDic(Map map)
    {
        if(!mapDic.ContainsKey(map.mapPosition))
        {
            mapDic.Add(map.mapPosition,map);
            return true;
        }
        else{
            return false;
        }
    }

    /****************************************************/

    public Map[] maps;
    /// <summary>
    /// The primary grid, with maxX by maxY entries. Reads go through getMapes, and writes go
    /// through setMapesStatus, which stores the modified tile back into this array.
    /// </summary>
    public Map[,] mapes;  //储存管理地图块
    /// <summary>
    /// 获得两个点之间的距离
    /// </summary>
    /// <returns>The distance.</returns>
    /// <param name="v1">V1.</param>
    /// <param name="v2">V2.</param>
    private bool openDebug = false;
    /// <summary>
    /// When set, initMapRotine spawns one labelled GameObject per tile so the tile coordinates can
    /// be seen in the scene.
    /// </summary>
    private bool openDebuges= false;
    /// <summary>
    /// Measures distance in the xy plane only, because both z values are dropped first. For
    /// example, (0,0,5) and (3,4,-2) are 5 apart. It reuses the v1_1 and v2_1 fields as scratch.
    /// </summary>
    public float getDistance(Vector3 v1, Vector3 v2)
    {
        v1_1 = v1;
        v2_1 = v2;
        v1_1.z = 0;
        v2_1.z = 0;
        return Vector3.Distance(v1_1,v2_1);
    }

    /// <summary>
    /// Converts both grid coordinates to tile centres through getMapes, which indexes mapes
    /// directly. Coordinates outside the array therefore throw instead of returning nullMap.
    /// </summary>
    public float getDistance(Vector2 mapP1 , Vector2 mapP2)
    {
        return getDistance(getMapes(mapP1).worldPosition, getMapes(mapP2).worldPosition);
    }
    
    /// <summary>
    /// 通过世界坐标返回Map
    /// </summary>
    /// <returns>The map.</returns>
    /// <param name="worldPosition">World position.</param>
    //用来记录结果，优化gc
    public Map nullMap;

    /// <summary>
    /// Scratch values shared by getDistance, getMap and getMapes(Vector3). Every call overwrites
    /// them.
    /// </summary>
    Vector3 v1_1, v2_1;
    Map _map = new Map();
    Vector3 _worldPosition = Vector3.zero;
    /// <summary>
    /// Scans every tile. Any tile closer than hexagonLength overwrites the result, so the last
    /// matching tile in dictionary order is returned. If nothing matches, nullMap comes back.
    /// </summary>
    public Map getMap(Vector3 worldPosition)
    {
        _worldPosition = worldPosition;
        // Tile centres are built with z 0, so the query drops its depth to make the exact-equality
        // test below possible.
        _worldPosition.z = 0;
        _map = nullMap;
        foreach (KeyValuePair<Vector2,Map> item in mapDic)
        {
            // Both branches assign the same result. An exact hit does not stop the scan, so a
            // later tile within range still replaces it.
            if(item.Value.worldPosition == _worldPosition)
            {
                _map = item.Value;
            }else if(Vector3.Distance(item.Value.worldPosition,_worldPosition)<MapSetting.hexagonLength)
            {
                _map = item.Value;
            }
        }
        return _map;
    }

    /// <summary>
    /// A dictionary lookup by grid coordinate. Unlike getMapes, an unknown coordinate yields
    /// nullMap here instead of an exception.
    /// </summary>
    public Map getMap(Vector2 mapPosition)
    {
       
        if (mapDic.ContainsKey(mapPosition))
        {
            return mapDic[mapPosition];
        }
        else
        {
            return nullMap;
        }
    }
    Camera _camera;
    /// <summary>
    /// Caches Camera.main on first use, and again whenever the cached camera has been destroyed.
    /// </summary>
    Camera camera
    {
        get
        {
            if(_camera == null)
            {
                _camera = Camera.main;
            }
            return _camera;
        }
    }

    bool inScreen;

    /// <summary>
    /// When area rendering is off, every position counts as visible. Otherwise the point is
    /// projected to pixels, with its depth discarded, and is accepted within a margin of a tenth of
    /// the screen on each side. For a 1920x1080 screen, x must lie in [-192, 2112] and y in [-108,
    /// 1188]. The margin uses integer division.
    /// </summary>
    public bool isInScreen(Vector3 position)
    {
        if (AIActionCtrl.instance.areaRenderer)
        {
            Vector2 screenPos = camera.WorldToScreenPoint(position);
            if (screenPos.x >= -Screen.width / 10 && screenPos.x <= Screen.width + Screen.width / 10
                    && screenPos.y >= -Screen.height / 10 && screenPos.y <= Screen.height + Screen.height / 10)
            {
                inScreen = true;
            }
            else
            {
                inScreen = false;
            }
        }
        else
        {
            inScreen = true;
        }

        return inScreen;
    }

    /// <summary>
    /// The same test as isInScreen, but with a margin of a whole screen on each side, so a
    /// 1920-wide screen accepts x from -1920 to 3840. The result also lands in the shared inScreen
    /// field.
    /// </summary>
    public bool isInScreenMap(Vector3 position)
    {
        if (AIActionCtrl.instance.areaRenderer)
        {
            Vector2 screenPos = camera.WorldToScreenPoint(position);
            if (screenPos.x >= -Screen.width *1 && screenPos.x <= Screen.width + Screen.width *1
                    && screenPos.y >= -Screen.height *1 && screenPos.y <= Screen.height + Screen.height *1)
            {
                inScreen = true;
            }
            else
            {
                inScreen = false;
            }
        }
        else
        {
            inScreen = true;
        }
        
        return inScreen;
    }

    /// <summary>
    /// 在边界内
    /// </summary>
    /// <returns><c>true</c>, if wall was ined, <c>false</c> otherwise.</returns>
    /// <param name="worldPosition">World position.</param>
    public bool inWall(Vector3 worldPosition,float value = 1)
    {
        // Returns true when the point lies inside a hexagon around mapCenterWorldPosition. The
        // half-width is the configured length times hexagonLength times value. The first test
        // rejects points past the flat sides or too far up or down. The second rejects points
        // beyond the slanted edges, where the allowed x shrinks by |dy|·tan30. value scales the
        // whole hexagon, so 0.8 accepts only points within 80% of its full size.
        bool inWall = true;
         
        // The length text is parsed with the invariant culture, so its decimal separator is always
        // '.', whatever the device locale. It is parsed again in each of the three expressions on
        // every call.
        if (Mathf.Abs(worldPosition.x - mapCenterWorldPosition.x) >= (System.Single.Parse(MyinfoData.getMapInfoConfigure(GameCtrl.mapId).length, CultureInfo.InvariantCulture)) * MapSetting.hexagonLength * value
                || Mathf.Abs(worldPosition.y - mapCenterWorldPosition.y) >= (System.Single.Parse(MyinfoData.getMapInfoConfigure(GameCtrl.mapId).length, CultureInfo.InvariantCulture)) * MapSetting.hexagonLength * MapSetting.sine60 * value )
                {
                    inWall = false;
                }
                else if (Mathf.Abs(worldPosition.x - mapCenterWorldPosition.x) >= (System.Single.Parse(MyinfoData.getMapInfoConfigure(GameCtrl.mapId).length, CultureInfo.InvariantCulture)) * MapSetting.hexagonLength * value
                         - Mathf.Abs(worldPosition.y - mapCenterWorldPosition.y) * MapSetting.tan30)
                {
                    inWall = false;
                }

                return inWall;
    }
    /// <summary>
    /// Tests the tile's centre. nullMap has a zero worldPosition, so passing the sentinel tests the
    /// world origin.
    /// </summary>
    public bool inWall(Map map, float value = 1)
    {
        return inWall(map.worldPosition, value);
    }

    
    /// <summary>
    /// The same hexagon test, but with an explicit length in tiles instead of the configured one,
    /// and with no scale factor. The tile is read with getMapes, so the coordinate must lie inside
    /// mapes.
    /// </summary>
    public bool inWall(Vector2 mapPosition,int length)
    {
        bool inWall = true;
        Map map = getMapes(mapPosition);
        Vector3 worldPosition = map.worldPosition;
        if (Mathf.Abs(worldPosition.x - mapCenterWorldPosition.x) >= (length) * MapSetting.hexagonLength
                || Mathf.Abs(worldPosition.y - mapCenterWorldPosition.y) >= (length) * MapSetting.hexagonLength * MapSetting.sine60)
        {
            inWall = false;
        }
        else if (Mathf.Abs(worldPosition.x - mapCenterWorldPosition.x) >= (length) * MapSetting.hexagonLength
                 - Mathf.Abs(worldPosition.y - mapCenterWorldPosition.y) * MapSetting.tan30)
        {
            inWall = false;
        }

        return inWall;
    }

    bool isWidth = true;
    bool isHeight0 = true;
    bool isHeight1 = true;
    //0 1 2 3
    public void setGasMapLength(float currentlength, out List<int> list, out Dictionary<int, int> gasMinus)
    {
        // Turns the hexagonal ring at the given radius into Gas. It walks six edges between
        // corners c0 (right), c2 (lower right), c3 (lower left), c1 (left), c4 (upper left) and c5
        // (upper right), converting each tile it visits and writing it back through setMapsStatus.
        // list collects each distinct signID seen on sign or signPath tiles. gasMinus counts
        // capture and signPath tiles per captureID, starting at 0 on first sight, so an ID met on
        // three tiles ends at 2.
        list = new List<int>();
        gasMinus = new Dictionary<int, int>();
        bool doubl = false;
        // Nothing happens unless the centre column is odd, and both outputs then stay empty.
        // initMapRotine always makes that column odd, so this holds once the map is built.
        if (mapCenter.x % 2 == 1)
        {
            // Integer truncation, for example currentlength 9 gives 6 and currentlength 10 gives
            // 6. An odd result is rounded up to even, as for the wall: from an odd length the
            // walks below never land on their end cells.
            int length = (int)(currentlength * 2 / 3);
            length += length % 2;
            Vector2 c0 = mapCenter;
            Vector2 c1 = mapCenter;
            c0.x +=  length;
            c1.x -= length; 
            // A wall at the right corner stops the method before any tile changes, and list and
            // gasMinus come back empty.
            Map m1 = instance.getMapes(c0);
            if(m1.mapType == MapType.wall)
            {
                return;
            }
            // c0 is an even number of columns from the centre, so the two share a row offset and
            // this distance is purely horizontal: 1.5·length·hexagonLength. That makes height
            // equal to 0.75·length rows.
            float width = instance.getDistance(mapCenterWorldPosition, m1.worldPosition);

            float height = width / (MapSetting.hexagonLength * 2);

            // height is whole when length is a multiple of 4 and ends in .5 otherwise. For length
            // 8: height is 6, RoundToInt(5.9) is 6, doubl is true, and the top and bottom corners
            // sit 6 rows from the centre. For length 6: height is 4.5 and heihtInt is 4, so doubl
            // is false. The bottom corners are then 4 rows down and the top ones 5 rows up. Those
            // corner columns are even and sit half a row lower than the odd centre column, so both
            // work out to 4.5 rows.
            int heihtInt = Mathf.RoundToInt(height - 0.1f);
            Vector2 c2 = Vector2.zero;
            Vector2 c3 = Vector2.zero;
            Vector2 c4 = Vector2.zero;
            Vector2 c5 = Vector2.zero;
            if (Mathf.Abs(height - heihtInt) <= 0.1f)
            {
                c2 = mapCenter + Vector2.right * (length / 2) - Vector2.up * (heihtInt);
                c3 = mapCenter - Vector2.right * (length / 2) - Vector2.up * (heihtInt);
                c4 = mapCenter - Vector2.right * (length / 2) + Vector2.up * (heihtInt);
                c5 = mapCenter + Vector2.right * (length / 2) + Vector2.up * (heihtInt);
                doubl = true;
            }
            else
            {
                doubl = false;
                c2 = mapCenter + Vector2.right * (length / 2) - Vector2.up * (heihtInt);
                c3 = mapCenter - Vector2.right * (length / 2) - Vector2.up * (heihtInt);
                c4 = mapCenter - Vector2.right * (length / 2) + Vector2.up * (heihtInt + 1);
                c5 = mapCenter + Vector2.right * (length / 2) + Vector2.up * (heihtInt + 1);
            }
            //c0-c2
            Vector2 dir = c0;
            Map map2;
            // Edge c0 to c2. Each pass converts the current tile and the one below it, plus a
            // third tile further down in every column except c0's. It then steps one column toward
            // the centre, moving up a row when it leaves an odd column. Only landing exactly on
            // c2, after the second tile of a pass, ends the loop.
            while (true)
            {
                map2 = instance.getMapes(dir);
                if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                {
                    if (!list.Contains(map2.signID))
                    {
                        list.Add(map2.signID);
                    }
                }
                // The first sight of a captureID records 0, and each later tile with that ID adds
                // 1. A signPath tile is counted both here and in list.
                if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                {
                    if (!gasMinus.ContainsKey(map2.captureID))
                    {
                        gasMinus.Add(map2.captureID, 0);
                    }
                    else
                    {
                        gasMinus[map2.captureID]++;
                    }
                }
                // The type checks above must run before this line, because they read the type it
                // replaces. Each visited tile is written back as Gas, so revisiting a corner later
                // finds Gas and adds nothing to list or gasMinus.
                map2.mapType = MapType.Gas;
                instance.setMapsStatus(map2);
                dir.y -= 1;
                map2 = instance.getMapes(dir);
                if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                {
                    if (!list.Contains(map2.signID))
                    {
                        list.Add(map2.signID);
                    }
                }
                if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                {
                    if (!gasMinus.ContainsKey(map2.captureID))
                    {
                        gasMinus.Add(map2.captureID, 0);
                    }
                    else
                    {
                        gasMinus[map2.captureID]++;
                    }
                }
                map2.mapType = MapType.Gas;
                instance.setMapsStatus(map2);
                if (dir == c2)
                {
                    break;
                }
                if (dir.x != c0.x)
                {
                    dir.y -= 1;
                    map2 = instance.getMapes(dir);
                    if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                    {
                        if (!list.Contains(map2.signID))
                        {
                            list.Add(map2.signID);
                        }
                    }
                    if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                    {
                        if (!gasMinus.ContainsKey(map2.captureID))
                        {
                            gasMinus.Add(map2.captureID, 0);
                        }
                        else
                        {
                            gasMinus[map2.captureID]++;
                        }
                    }
                    map2.mapType = MapType.Gas;
                    instance.setMapsStatus(map2);
                }
                if (dir.x % 2 == 1)
                {
                    dir.x -= 1.0f;
                    dir.y += 1.0f;
                }
                else
                {
                    dir.x -= 1;
                }
            }

            // Edge c2 to c3 along the bottom. With doubl, odd columns convert one tile and even
            // columns convert two (the tile and the one above), following the half-row offset.
            // Without doubl, odd columns take the tile and the one below. In each mode the check
            // for c3 sits in the branch matching c3's parity. For example, centre column 5 with
            // length 6 puts c3 in column 2, which is even and is handled by the non-doubl even
            // branch.
            dir = c2;
            //c2-c3
            while (true)
            {
                if (doubl)
                {
                    if (dir.x % 2 == 1)
                    {

                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        if (dir == c3)
                        {
                            break;
                        }
                        dir.x = dir.x - 1;

                    }
                    else
                    {
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        dir.y += 1;
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        dir.y -= 1;
                        dir.x = dir.x - 1;
                    }
                }
                else
                {
                    if (dir.x % 2 == 1)
                    {
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        dir.y -= 1;
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        dir.y += 1;
                        dir.x -= 1.0f;
                    }
                    else
                    {
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        if (dir == c3)
                        {
                            break;
                        }
                        dir.x = dir.x - 1.0f;
                    }
                }



            }

            // Edge c1 to c3, the mirror of the c0 to c2 walk. It runs from the left corner down
            // and to the right toward the centre, stepping up a row when it leaves an odd column.
            dir = c1;
            //c1-c3
            while (true)
            {
                map2 = instance.getMapes(dir);
                if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                {
                    if (!list.Contains(map2.signID))
                    {
                        list.Add(map2.signID);
                    }
                }
                if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                {
                    if (!gasMinus.ContainsKey(map2.captureID))
                    {
                        gasMinus.Add(map2.captureID, 0);
                    }
                    else
                    {
                        gasMinus[map2.captureID]++;
                    }
                }
                map2.mapType = MapType.Gas;
                instance.setMapsStatus(map2);
                dir.y -= 1;
                map2 = instance.getMapes(dir);
                if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                {
                    if (!list.Contains(map2.signID))
                    {
                        list.Add(map2.signID);
                    }
                }
                if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                {
                    if (!gasMinus.ContainsKey(map2.captureID))
                    {
                        gasMinus.Add(map2.captureID, 0);
                    }
                    else
                    {
                        gasMinus[map2.captureID]++;
                    }
                }
                map2.mapType = MapType.Gas;
                instance.setMapsStatus(map2);
                if (dir == c3)
                {
                    break;
                }
                if (dir.x != c1.x)
                {
                    dir.y -= 1;
                    map2 = instance.getMapes(dir);
                    if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                    {
                        if (!list.Contains(map2.signID))
                        {
                            list.Add(map2.signID);
                        }
                    }
                    if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                    {
                        if (!gasMinus.ContainsKey(map2.captureID))
                        {
                            gasMinus.Add(map2.captureID, 0);
                        }
                        else
                        {
                            gasMinus[map2.captureID]++;
                        }
                    }
                    map2.mapType = MapType.Gas;
                    instance.setMapsStatus(map2);
                }
                if (dir.x % 2 == 1)
                {
                    dir.x += 1.0f;
                   
                    dir.y += 1.0f;
                }
                else
                {
                    dir.x += 1;
                }
            }

            // Edge c1 to c4 up the left side. Each pass converts the tile and the one above, plus
            // a third tile above in every column except c1's, then moves right. Leaving an even
            // column also drops one row.
            dir = c1;
            //c1-c4
            while (true)
            {
                map2 = instance.getMapes(dir);
                if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                {
                    if (!list.Contains(map2.signID))
                    {
                        list.Add(map2.signID);
                    }
                }
                if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                {
                    if (!gasMinus.ContainsKey(map2.captureID))
                    {
                        gasMinus.Add(map2.captureID, 0);
                    }
                    else
                    {
                        gasMinus[map2.captureID]++;
                    }
                }
                map2.mapType = MapType.Gas;
                instance.setMapsStatus(map2);
                dir.y += 1;
                map2 = instance.getMapes(dir);
                if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                {
                    if (!list.Contains(map2.signID))
                    {
                        list.Add(map2.signID);
                    }
                }
                if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                {
                    if (!gasMinus.ContainsKey(map2.captureID))
                    {
                        gasMinus.Add(map2.captureID, 0);
                    }
                    else
                    {
                        gasMinus[map2.captureID]++;
                    }
                }
                map2.mapType = MapType.Gas;
                instance.setMapsStatus(map2);
                if (dir == c4)
                {
                    break;
                }
                if (dir.x != c1.x)
                {
                    dir.y += 1;
                    map2 = instance.getMapes(dir);
                    if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                    {
                        if (!list.Contains(map2.signID))
                        {
                            list.Add(map2.signID);
                        }
                    }
                    if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                    {
                        if (!gasMinus.ContainsKey(map2.captureID))
                        {
                            gasMinus.Add(map2.captureID, 0);
                        }
                        else
                        {
                            gasMinus[map2.captureID]++;
                        }
                    }
                    map2.mapType = MapType.Gas;
                    instance.setMapsStatus(map2);
                }
                if (dir.x % 2 == 1)
                {
                    dir.x += 1.0f;
                }
                else
                {
                    dir.x += 1.0f;
                    
                    dir.y -= 1.0f;
                }
            }

            // Edge c0 to c5, the right-side mirror of the c1 to c4 walk, moving left toward the
            // centre. Leaving an even column drops one row.
            dir = c0;
            //c0-c5
            while (true)
            {
                map2 = instance.getMapes(dir);
                if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                {
                    if (!list.Contains(map2.signID))
                    {
                        list.Add(map2.signID);
                    }
                }
                if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                {
                    if (!gasMinus.ContainsKey(map2.captureID))
                    {
                        gasMinus.Add(map2.captureID, 0);
                    }
                    else
                    {
                        gasMinus[map2.captureID]++;
                    }
                }
                map2.mapType = MapType.Gas;
                instance.setMapsStatus(map2);
                dir.y += 1;
                map2 = instance.getMapes(dir);
                if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                {
                    if (!list.Contains(map2.signID))
                    {
                        list.Add(map2.signID);
                    }
                }
                if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                {
                    if (!gasMinus.ContainsKey(map2.captureID))
                    {
                        gasMinus.Add(map2.captureID, 0);
                    }
                    else
                    {
                        gasMinus[map2.captureID]++;
                    }
                }
                map2.mapType = MapType.Gas;
                instance.setMapsStatus(map2);
                if (dir == c5)
                {
                    break;
                }
                if (dir.x != c0.x)
                {
                    dir.y += 1;
                    map2 = instance.getMapes(dir);
                    if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                    {
                        if (!list.Contains(map2.signID))
                        {
                            list.Add(map2.signID);
                        }
                    }
                    if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                    {
                        if (!gasMinus.ContainsKey(map2.captureID))
                        {
                            gasMinus.Add(map2.captureID, 0);
                        }
                        else
                        {
                            gasMinus[map2.captureID]++;
                        }
                    }
                    map2.mapType = MapType.Gas;
                    instance.setMapsStatus(map2);
                }
                if (dir.x % 2 == 1)
                {
                    dir.x -= 1.0f;
                }
                else
                {
                    dir.x -= 1;
                    
                    dir.y -= 1;
                }

            }

            // Edge c5 to c4 along the top, following the same parity rules as the bottom edge.
            // With doubl, even columns also take the tile above. Without it, odd columns also take
            // the tile below. The loop ends on reaching c4.
            dir = c5;
            //c5-c4
            while (true)
            {

                if (doubl)
                {
                    if (dir.x % 2 == 1)
                    {

                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        if (dir == c4)
                        {
                            break;
                        }
                        dir.x = dir.x - 1;

                    }
                    else
                    {
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        dir.y += 1.0f;
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        dir.y = dir.y - 1.0f;
                        dir.x = dir.x - 1.0f;
                    }
                }
                else
                {
                    if (dir.x % 2 == 1.0f)
                    {
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        dir.y -= 1.0f;
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        dir.y += 1.0f;
                        dir.x -= 1.0f;
                    }
                    else
                    {
                        map2 = instance.getMapes(dir);
                        if (map2.mapType == MapType.sign || map2.mapType == MapType.signPath)
                        {
                            if (!list.Contains(map2.signID))
                            {
                                list.Add(map2.signID);
                            }
                        }
                        if (map2.mapType == MapType.capture || map2.mapType == MapType.signPath)
                        {
                            if (!gasMinus.ContainsKey(map2.captureID))
                            {
                                gasMinus.Add(map2.captureID, 0);
                            }
                            else
                            {
                                gasMinus[map2.captureID]++;
                            }
                        }
                        map2.mapType = MapType.Gas;
                        instance.setMapsStatus(map2);
                        if (dir == c4)
                        {
                            break;
                        }
                        dir.x= dir.x - 1.0f;
                    }
                }



            }
        }

    }
    /*******************计算方向     并返回    *********************/
    public Vector3 getDirectionNormalized(Vector3 v1, Vector3 v2)
    {
        // Points from v2 toward v1 in the xy plane. Identical inputs give the zero vector, because
        // Unity normalises a near-zero vector to zero.
        Vector3 dir = v1 - v2;
        dir.z = 0;
        return dir.normalized;
    }
    //随机方向 
    public Vector3 getRandomDirection()
    {
        // insideUnitCircle picks a point in the unit disc, and normalising keeps only its
        // direction. A point at the very centre would yield the zero vector.
        Vector3 direction = Vector3.zero;
        direction = Random.insideUnitCircle;
        direction.z = 0;
        return direction.normalized;
    }
    GameObject _directionDir;
    /// <summary>
    /// A helper GameObject created once and reused; only its rotation is used, by
    /// getRandomDirectionInAngle. It is recreated if it has been destroyed.
    /// </summary>
    GameObject directionDir
    {
        get
        {
            if(_directionDir == null)
            {
                _directionDir = new GameObject();
                _directionDir.name = "获取随机方向的东西";
            }
            return _directionDir;
        }
    }
    //direction 为当前参照方 ，angle为角度数，right决定在右还是左  获取的是其夹角内的随机方向
    public Vector3 getRandomDirectionInAngle(Vector3 direction, float angle, bool right)
    {
        // Assigning transform.right replaces the whole rotation, so nothing from the previous call
        // carries over before the extra z turn below.
        directionDir.transform.right = direction.normalized;
        // The offset is drawn from 0 to half the angle, so an angle of 90 yields a direction up to
        // 45 degrees to one side of the reference. right selects a positive z rotation; otherwise
        // the rotation is negative.
        float value = Random.Range(0, angle/2);
        if (right)
        {
            directionDir.transform.rotation *= Quaternion.Euler(new Vector3(0, 0, value));
        }
        else
        {
            directionDir.transform.rotation *= Quaternion.Euler(new Vector3(0, 0, -value));
        }
        return directionDir.transform.right;
    }
    /*********************随机位置********************** */

    //随机位置  是否为自己 如果是玩家则判断有效性 如果不是玩家则不判断有效性
    public Map getRandomPosition(bool isMine = false, bool startGame = true)
    {
        // Picks random cells until one passes, reusing nullMap as the marker for "not found yet".
        // The loop ends only when a tile passes or mapes is empty. Integer Random.Range excludes
        // its upper bound, so indices run from 0 to maxX-1 and from 0 to maxY-1.
        Map map = nullMap;
        
        while (map.mapType == nullMap.mapType)
        {
            if(mapes.Length == 0)
            {
                break;
            }
            int index_x = Random.Range(0, maxX);
            int index_y = Random.Range(0, maxY);
            map = getMapes(index_x, index_y);
            // The player is held to 80% of the hexagon, while others may use all of it.
            float length = 1.0f;
            if (isMine)
            {
                length = 0.8f;//myself
            }
            else
            {
                length = 1.0f;
            }
            bool isScreen = true; 
            if(isMine)
            {
                isScreen = true;
            }
            else
            {
                // Inverted, so that only positions outside the screen margin are accepted for
                // others. With areaRenderer off isInScreen is always true, so any position is
                // accepted then.
                isScreen = !AIActionCtrl.instance.areaRenderer || !isInScreen(map.worldPosition);    //true False 出屏幕 返回true
            }
                // inWall runs first and && stops on failure, so IsAvaliablePosition, which reads
                // the surrounding coordinates, runs only for tiles that passed the bounds test. A
                // rejected tile resets map to nullMap so the loop continues.
                if (inWall(map, length) && IsAvaliablePosition(map, 1) && isScreen)
                {

                }
                else
                {
                    map = nullMap;
                }

        }

        return map;
    }
    /// <summary>
    /// 是否为合理出生点
    /// </summary>
    /// <returns><c>true</c>, if avaliable position was ised, <c>false</c> otherwise.</returns>
    /// <param name="map">Map.</param>
    /// <param name="radius">Radius.</param>
    public bool IsAvaliablePosition(Map map, int radius)
    {
        // Checks the square block of coordinates within radius in both x and y. Radius 1 gives 9
        // cells: the tile, its six hex neighbours, and two cells in the diagonal row that is not
        // adjacent for this column's parity. Any tile that is not baseMap fails the check. Cells
        // are read with getMapes, so the whole block must lie inside mapes.
        List<Map> maps = new List<Map>();
        int maxX = (int)map.mapPosition.x + radius;
        int maxY = (int)map.mapPosition.y + radius;
        int minX = (int)map.mapPosition.x - radius;
        int minY = (int)map.mapPosition.y - radius;
        for (int i = minY; i <= maxY; i++)
        {
            for (int j = minX; j <= maxX; j++)
            {
                maps.Add(getMapes(new Vector2(j, i)));
            }
        }

        for (int i = 0; i < maps.Count; i++)
        {
            if (maps[i].mapType != MapType.baseMap)
            {
                return false;
            }
        }
        return true;
    }

    public bool testThisMapPosition(Map map)
    {
        // Looks at the tile and at its six neighbours from WillCaptureSystem.getNearPosition. The
        // result is true only if all seven are baseMap, and a neighbour whose type equals
        // nullMap.mapType also fails. Every check runs even after an earlier one has failed.
        bool isThis = true;
        Map m = nullMap;
        if (map.mapType != MapType.baseMap)
        {
            isThis = false;
        }
        m = getMapes(WillCaptureSystem.getNearPosition(map.mapPosition, Direction.up));
        if (m.mapType != nullMap.mapType)
        {
            if (m.mapType != MapType.baseMap)
            {
                isThis = false;
            }
        }
        else
        {
            isThis = false;
        }
        m = getMapes(WillCaptureSystem.getNearPosition(map.mapPosition, Direction.rightUp));
        if (m.mapType != nullMap.mapType)
        {
            if (m.mapType != MapType.baseMap)
            {
                isThis = false;
            }
        }
        else
        {
            isThis = false;
        }
        m = getMapes(WillCaptureSystem.getNearPosition(map.mapPosition, Direction.rightDown));
        if (m.mapType != nullMap.mapType)
        {
            if (m.mapType != MapType.baseMap)
            {
                isThis = false;
            }
        }
        else
        {
            isThis = false;
        }
        m = getMapes(WillCaptureSystem.getNearPosition(map.mapPosition, Direction.down));
        if (m.mapType != nullMap.mapType)
        {
            if (m.mapType != MapType.baseMap)
            {
                isThis = false;
            }
        }
        else
        {
            isThis = false;
        }
        m = getMapes(WillCaptureSystem.getNearPosition(map.mapPosition, Direction.leftUp));
        if (m.mapType != nullMap.mapType)
        {
            if (m.mapType != MapType.baseMap)
            {
                isThis = false;
            }
        }
        else
        {
            isThis = false;
        }
        m = getMapes(WillCaptureSystem.getNearPosition(map.mapPosition, Direction.leftDown));
        if (m.mapType != nullMap.mapType)
        {
            if (m.mapType != MapType.baseMap)
            {
                isThis = false;
            }
        }
        else
        {
            isThis = false;
        }
        return isThis;
    }
    /******************缩圈之后重置地图*************************/
    public void reSetMap()
    {
        // Walls are kept, and every other tile returns to baseMap with its sign and capture IDs
        // and all four scales set to 0. The loop bounds are maxX and maxY, which initMapRotine
        // sets to the dimensions of mapes.
        for(int i = 0;i<maxX;i++)
        {
            for(int j = 0;j<maxY;j++)
            {
                if(mapes[i,j].mapType != MapType.wall)
                {
                    mapes[i, j].mapType = MapType.baseMap;
                    mapes[i, j].signID = 0;                            //该变量在加载之后保留

                    mapes[i, j].captureID =0;

                    mapes[i, j].lastCaptureID = 0;

                    mapes[i, j].signScale = 0;

                    mapes[i, j].targetSignScale = 0;

                    mapes[i, j].captureScale = 0;

                    mapes[i, j].targetCaptureScale = 0;
                }
               
            }
        }
    }


    /******************over*************************/

    public bool setMapsStatus(Map map)
    {
        // Writes the tile back into the slot named by its own mapPosition.
        return setMapesStatus(map.mapPosition, map);
    }

    public bool setMapesStatus(Vector2 mapPosition, Map map)
    {
        // Copies the state fields (IDs, types, scales and wall data) onto the stored tile and puts
        // it back into mapes. The stored tile keeps its own mapID, mapPosition and worldPosition.
        // It returns true whenever it completes; an out-of-range coordinate throws instead.
        Map m = getMapes(mapPosition);
        m.captureID = map.captureID;
        m.mapType = map.mapType;
        m.signID = map.signID;
        m.type = map.type;
        m.signScale = map.signScale;
        m.targetSignScale = map.targetSignScale;
        m.captureScale = map.captureScale;
        m.targetCaptureScale = map.targetCaptureScale;
        m.lastCaptureID = map.lastCaptureID;
        //teshu
        m.wallSingle = map.wallSingle;
        m.wallAngle = map.wallAngle;
        
        mapes[(int)mapPosition.x, (int)mapPosition.y] = m;
        return true;
    }

    public bool setMapsStatus(int x, int y, Map map)
    {
        // The same copy as setMapesStatus, but by index, and without wallSingle and wallAngle,
        // which keep their stored values.
        Map m = getMapes(x, y);
        m.captureID = map.captureID;
        m.mapType = map.mapType;
        m.signID = map.signID;
        m.type = map.type;
        m.signScale = map.signScale;
        m.targetSignScale = map.targetSignScale;
        m.captureScale = map.captureScale;
        m.targetCaptureScale = map.targetCaptureScale;
        m.lastCaptureID = map.lastCaptureID;

        mapes[x, y] = m;
        return true;
    }
    /**********************通过世界坐标得到Map***************************/
    public Map getMapes(Vector3 worldPosition)
    {
        // Scans every cell of mapes column by column. The last tile within hexagonLength wins, and
        // nullMap comes back when none is close enough. Each call costs maxX·maxY distance checks.
        _worldPosition = worldPosition;
        _worldPosition.z = 0;
        _map = nullMap;
        Map m;
        Map[,] maps = mapes;
        int numX = maps.GetLength(0);
        int numY = maps.GetLength(1);
        for(int i = 0;i < numX;i++)
        {
            for(int j = 0;j<numY;j++)
            {
                m = maps[i,j];
                if (m.worldPosition == _worldPosition)
                {
                    _map = m;
                }
                else if (Vector3.Distance(m.worldPosition, _worldPosition) < MapSetting.hexagonLength)
                {
                    _map = m;
                }
            }
        }
        return _map;
    }

    //返回该位置上的数组块
    Map _maps;
    /// <summary>
    /// The column count and per-parity column heights that getMapsIndex uses to size each block of
    /// the flat maps array.
    /// </summary>
    int width, height0, height1;
    public int length ;  //最大半径（3,4,5...）包含9个方块

   
    public Map getMapes(Vector2 mapPosition, Vector3 worldPosition)
    {
        // Resolves a world point near a known cell. It tests the cell first, then the cells above
        // and below, then the four side neighbours for this column's parity (odd columns: x±1 at y
        // and y+1; even columns: x±1 at y and y-1). It returns the first non-sentinel tile within
        // hexagonLength of worldPosition, or nullMap. Neighbours are read without bounds checks,
        // so the cell must not lie on the border of the array.
        map = nullMap;
        _mMap = nullMap;
        x = (int)mapPosition.x;
        y = (int)mapPosition.y;

        _mMap = getMapes(mapPosition);                                //8
         if (_mMap.mapType != nullMap.mapType &&  getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
        {
            return (map = _mMap);
        }
         
        _mMap = getMapes(x, y + 1);
         if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
        {
            return (map = _mMap);
        }
        _mMap = getMapes(x, y - 1);
        if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
            return (map = _mMap);
        }

        if (x % 2 == 1)
        {
            
            _mMap = getMapes(x + 1, y + 1);
            if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
                return (map = _mMap);
            }
             
            _mMap = getMapes(x - 1, y+1);
            if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
                return (map = _mMap); 
            }
            _mMap =  getMapes(x + 1, y );
            if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
                return (map = _mMap);
            }

           
            _mMap = getMapes(x - 1, y);
            if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
                return (map = _mMap);
            }
             

        }
        else
        {

            _mMap = getMapes(x + 1, y);
            if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
                return (map = _mMap);
            }
             
            _mMap = getMapes(x - 1, y);
            if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
                return (map = _mMap);
            }
             
                
            _mMap = getMapes(x + 1, y - 1);
            if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
                return (map = _mMap);
            }
             
            _mMap = getMapes(x - 1, y - 1);
            if (_mMap.mapType != nullMap.mapType && getDistance(_mMap.worldPosition, worldPosition) <  MapSetting.hexagonLength)
            {
                return (map = _mMap);
            }
        }
        map = nullMap;
        return map;
            
        
         
         
    }


    /// <summary>
    /// Maps a signed grid coordinate to a slot in the flat maps array, which stores one block per
    /// quadrant. The order is: non-negative x and y, then negative x with non-negative y, then both
    /// negative, then non-negative x with negative y. In the first block, even columns hold
    /// height0+1 cells and odd columns height1+1. So (0,0) gives 0, (1,0) gives height0+1, and
    /// (2,3) gives (height0+1)+(height1+1)+3. The else branch is reached only with NaN, giving -2.
    /// </summary>
    public int getMapsIndex(Vector2 mapPosition)
    {
        int num = 0;
        if (mapPosition.x >= 0.0f && mapPosition.y >= 0.0f)
        {
            if ((int)mapPosition.x % 2 == 0)
            {
                num = (height0 + 1) * ((int)mapPosition.x / 2) + (height1 + 1) * (((int)mapPosition.x + 1) / 2) + (int)mapPosition.y + 1;
            }
            else
            {
                num = (height0 + 1) * ((int)(mapPosition.x + 1) / 2) + (height1 + 1) * (((int)mapPosition.x - 1) / 2) + (int)mapPosition.y + 1;
            }
        }
        else if (mapPosition.x < 0.0f && mapPosition.y >= 0.0f)
        {
            if (width % 2 == 0)
            {
                num = (height0 + 1) * (width / 2 + 1) + (height1 + 1) * (width / 2);
            }
            else
            {
                num = (height0 + 1) * ((width + 1) / 2) + (height1 + 1) * ((width + 1) / 2);
            }
            if (-mapPosition.x % 2 == 0)
            {
                num = num + (height0 + 1) * ((int)(-mapPosition.x - 1) / 2) + (height1 + 1) * ((int)(-mapPosition.x) / 2) + (int)mapPosition.y + 1;
            }
            else
            {
                num = num + (height0 + 1) * ((int)(-mapPosition.x) / 2) + (height1 + 1) * ((int)(-mapPosition.x) / 2) + (int)mapPosition.y + 1;
            }
        }
        else if (mapPosition.x < 0.0f && mapPosition.y < 0.0f)
        {
            if (width % 2 == 0)
            {
                num = (height0 + 1) * (width / 2 + 1) + (height1 + 1) * (width / 2) + (height0 + 1) * (width / 2) + (height1 + 1) * (width / 2);
            }
            else
            {
                num = (height0 + 1) * ((width + 1) / 2) + (height1 + 1) * ((width + 1) / 2) + (height0 + 1) * (width / 2) + (height1 + 1) * ((width + 1) / 2);
            }
            if (-mapPosition.x % 2 == 0)
            {
                num = num + height0 * ((int)(-mapPosition.x) / 2) + height0 * (((int)(-mapPosition.x) - 1) / 2) + (int)(-mapPosition.y);
            }
            else
            {
                num = num + height0 * ((int)(-mapPosition.x - 1) / 2) + height0 * ((int)(-mapPosition.x - 1) / 2) + (int)(-mapPosition.y);
            }
        }
        else if (mapPosition.x >= 0.0f && mapPosition.y < 0.0f)
        {
            if (width % 2 == 0)
            {
                num = (height0 + 1) * (width / 2 + 1) + (height1 + 1) * (width / 2) + (height0 + 1) * (width / 2) + (height1 + 1) * (width / 2) + height0 * (width / 2) + height0 * ((width - 1) / 2) + height0;
            }
            else
            {
                num = (height0 + 1) * ((width + 1) / 2) + (height1 + 1) * ((width + 1) / 2) + (height0 + 1) * (width / 2) + (height1 + 1) * ((width + 1) / 2) + height0 * (width / 2) + height0 * (width / 2) + height0;
            }
            if (-mapPosition.x % 2 == 0)
            {
                num = num + height0 * ((int)mapPosition.x / 2) + height0 * ((int)mapPosition.x / 2) + (int)(-mapPosition.y);
            }
            else
            {
                num = num + height0 * ((int)(mapPosition.x + 1) / 2) + height0 * (((int)mapPosition.x - 1) / 2) + (int)(-mapPosition.y);
            }
        }
        else
        {
            num = -1;
        }
        // The counts above are one-based, so this subtraction makes the result zero-based.
        return num - 1;
    }


    /// <summary>
    /// Looks up the flat maps array through getMapsIndex. A negative or too-large index logs an
    /// error with the index and returns nullMap.
    /// </summary>
    public Map getMaps(Vector2 mapPosition)
    {
        _maps = nullMap;
        int mapsIndex = getMapsIndex(mapPosition);
        if(mapsIndex >= 0)
        {

            if (mapsIndex < maps.Length)
            {
                _maps = maps[mapsIndex];
                
            }
            else
            {
                _maps = nullMap;
                Debug.LogError("num " + mapsIndex);
            }
        }
        else
        {
            _maps = nullMap;
            Debug.LogError("num " + mapsIndex);
        }
        return _maps;
    }

    /// <summary>
    /// Reads maps by flat index with a bounds check. Out-of-range indices return nullMap without
    /// logging.
    /// </summary>
    public Map getMaps(int index)
    {
        _maps = nullMap;
       
        if (index >= 0 && index < maps.Length)
        {
            _maps = maps[index];
        }
        
        return _maps;
    }


    /// <summary>
    /// Truncates each component toward zero and reads mapes directly, so (2.7, 3.2) reads [2,3] and
    /// -0.5 becomes 0. There is no bounds check, so coordinates outside maxX by maxY throw.
    /// </summary>
    public Map getMapes(Vector2 mapPosition)
    {
        int x = (int)mapPosition.x;
        int y = (int)mapPosition.y;
        return mapes[x, y];
    }

    public Map getMapes(int x, int y)
    {
        return mapes[x, y];
    }

    #region Prop
    /// <summary>
    /// Read from the centre tile on first use and then kept; (0, -1000, 0) marks "not yet read".
    /// The first read must come after initMapRotine has filled mapes, and the value is not
    /// recomputed when a later map is built.
    /// </summary>
    public Vector3 mapCenterWorldPosition
    {
        get {
            if (_mapCenterWorldPosition == Vector3.down * 1000)
            {
                _mapCenterWorldPosition = getMapes(mapCenter).worldPosition;
            }
            return _mapCenterWorldPosition;
        }
    }
    Vector3 _mapCenterWorldPosition = Vector3.down * 1000;

    /// <summary>
    /// The configured length times two thirds, parsed as an integer and cached after the first
    /// read. 10 gives 6 and 11 gives 7. Unlike in inWall, the text must be a whole number or
    /// Int32.Parse throws.
    /// </summary>
    public int mapLength
    {
        get {
            if (_mapLength == -1)
            {
                _mapLength = Int32.Parse(MyinfoData.getMapInfoConfigure(GameCtrl.mapId).length) * 2 / 3;
            }
            return _mapLength;
        }
    }
    int _mapLength= -1;
    /// <summary>
    /// Filled by initPropPosition and drained by getPropPosition. GetPropList hands out this same
    /// list, so changes made through it show up here.
    /// </summary>
    List<Vector2> propPositions = new List<Vector2>();
    public List<Vector2> GetPropList()
    {
        return propPositions;
    }
    public void initPropPosition()
    {
        // Builds candidate prop cells on a hexagon half the size of the gas ring: the centre, left
        // and right points at ±length/2 columns, and, unless the right point is a wall, four more
        // at ±length/4 columns and about half the ring's row offset. For example, a configured
        // length of 12 gives length 8 and puts c0 4 columns right. height is then 3, doubl holds,
        // and c2 and c5 land at the centre plus (2, -1) and (2, +1).
        propPositions.Clear();
        int length1 = Int32.Parse(MyinfoData.getMapInfoConfigure(GameCtrl.mapId).length);
        int length = length1 * 2 / 3;
        Vector2 c0 = mapCenter;
        Vector2 c1 = mapCenter;
        c0.x += length / 2;
        c1.x -= length / 2;
        // These three points are added before the wall check, so they stay in the list even when
        // the method returns early.
        propPositions.Add(c0);
        propPositions.Add(c1);
        propPositions.Add(mapCenter);

        

        Map m1 = instance.getMapes(c0);
        if (m1.mapType == MapType.wall)
        {
            return ;
        }
        float width = instance.getDistance(mapCenterWorldPosition, m1.worldPosition);

        float height = width / (MapSetting.hexagonLength * 2);

        int heihtInt = Mathf.RoundToInt(height - 0.1f);
        Vector2 c2 = Vector2.zero;
        Vector2 c3 = Vector2.zero;
        Vector2 c4 = Vector2.zero;
        Vector2 c5 = Vector2.zero;
        if (Mathf.Abs(height -heihtInt) <= 0.1f)
        {
            c2 =    mapCenter + Vector2.right * (length / 4) - Vector2.up * (heihtInt/2);
            propPositions.Add(c2);
            c3 =    mapCenter - Vector2.right * (length / 4) - Vector2.up * (heihtInt/2);
            propPositions.Add(c3);
            c4 =    mapCenter - Vector2.right * (length / 4) + Vector2.up * (heihtInt/2);
            propPositions.Add(c4);
            c5 =    mapCenter + Vector2.right * (length / 4) + Vector2.up * (heihtInt/2);
            propPositions.Add(c5);
        }
        else
        {
            c2 =    mapCenter + Vector2.right * (length / 4) - Vector2.up * (heihtInt / 2);
            propPositions.Add(c2);
            c3 =    mapCenter - Vector2.right * (length / 4) - Vector2.up * (heihtInt / 2);
            propPositions.Add(c3);
            c4 =    mapCenter - Vector2.right * (length / 4) + Vector2.up * ((heihtInt+1) / 2);
            propPositions.Add(c4);
            c5 =    mapCenter + Vector2.right * (length / 4) + Vector2.up * ((heihtInt + 1) / 2);
            propPositions.Add(c5);
        }
        
    }
    public Vector2 getPropPosition()
    {
        // Draws a random index by modulo and removes the drawn cell so it is not handed out twice.
        // Removal is by value and takes out the first equal entry. The list must not be empty,
        // because with Count 0 the modulo divides by zero and throws.
        Vector2 pos = propPositions[Random.Range(0, 1000) % propPositions.Count];
        propPositions.Remove(pos);
        return pos;
    }
    #endregion
 



    #region Test
    /*********************************【test】*******************************/
    public int maxX;
    public int maxY;
    /// <summary>
    /// The grid coordinate of the centre tile. initMapRotine forces its column to be odd, which
    /// setGasMapLength requires.
    /// </summary>
    public Vector2 mapCenter;

    /// <summary>
    /// test  初始化
    /// </summary>
    public void initMap(string mapID)
    {
        // Starts the build as a coroutine and returns at once. mapes, maxX, maxY and mapCenter are
        // complete only after initMapRotine has run over several frames.
        StartCoroutine("initMapRotine", mapID);
    }

    IEnumerator initMapRotine(string mapID)
    {
        MapInfoConfigure mapinfo = MyinfoData.getMapInfoConfigure(mapID);
        yield return null;
       
        int id = 0;
        Vector3 position = Vector3.zero;
        // Integer division happens before the multiply, so bg_length 7 gives 7/2·3 = 9, and so
        // does bg_length 6.
        int length = System.Int32.Parse(mapinfo.bg_length) / 2 * 3;
        int width = System.Int32.Parse(mapinfo.bg_width) * 2;

        //这两循环的意义为将形状规整化之后确定基本位置是多少？？  个数
        maxX = 0;
        maxY = 0;
        // The height flag lets only the first outer pass run the inner loop. maxY therefore counts
        // the even j from 0 to width, giving bg_width + 1 rows: 6 for bg_width 5.
        bool height = true;
        for (int i = 0; i <= length; i++)
        {
            for (int j = 0; j <= width; j++)
            {
                if (!height)
                {

                    break;
                }

                if (i % 3 == 0 && j % 2 == 0)
                {
                    maxY += 1;
                }
                if (i % 3 == 2 && j % 2 == 1)
                {
                    maxY += 1;
                }
            }
            if (height) height = false;
            // Columns are counted for i ≡ 0 or 2 mod 3. Whenever i reaches 3, both i and length
            // drop by 3, so passes 1 to 3 repeat once for every 3 of length, each adding 2
            // columns. This gives maxX = 1 + 2·(bg_length/2), for example 7 for bg_length 6 or 7.
            if (i % 3 == 0 || i % 3 == 2)
            {
                maxX++;
            }
            if (i == 3)
            {
                i -= 3;
                length -= 3;
                       
            }
           
        }

        mapes = new Map[maxX, maxY];

        // The centre is half of each count, with the column raised to the next odd value: maxX 9
        // gives 4, raised to 5, while maxX 7 gives 3, which is kept.
        mapCenter = new Vector2(maxX / 2, maxY / 2);
        if(mapCenter.x % 2 == 0)
        {
            mapCenter.x++;
        }

        length = System.Int32.Parse(mapinfo.bg_length) / 2 * 3;
        width = System.Int32.Parse(mapinfo.bg_width) * 2;

        for (int i = 0; i < maxX; i++)
        {
            for (int j = 0; j < maxY; j++)
            {
                // id counts cells column by column, so mapID equals i·maxY + j. For example, (2,3)
                // with maxY 6 gets 15. captureID, signID and lastCaptureID are not assigned in
                // this loop.
                Map map = nullMap;
                map.mapID = id;
                map.mapPosition = new Vector2(i, j);
                // Columns are 1.5·hexagonLength apart. Even columns put row j at
                // 2j·sine60·hexagonLength, and odd columns add one more sine60·hexagonLength,
                // which places them half a row higher. Tile (1,0) therefore sits at (1.5, sine60)
                // in hexagonLength units.
                if (i % 2 == 0)
                {
                    map.worldPosition = Vector3.up * j * 2 * MapSetting.sine60 * MapSetting.hexagonLength + Vector3.right * i * 1.5f * MapSetting.hexagonLength;
                }
                else if (i % 2 == 1)
                {
                    map.worldPosition = Vector3.right * i * 1.5f * MapSetting.hexagonLength + Vector3.up * (j * 2 + 1) * MapSetting.sine60 * MapSetting.hexagonLength;
                }

                map.mapType = MapType.baseMap;
                
                map.signScale = 0;
                map.targetSignScale = 0;
                map.captureScale = 0;
                map.targetCaptureScale = 0;

                map.wallAngle = 0;
                map.wallSingle = false;
                // mapDic is not cleared before this. On a repeated build, a coordinate already in
                // it keeps its earlier tile and addMapDic returns false.
                instance.addMapDic(map);

                if (openDebuges)
                {
                    GameObject go = new GameObject();
                    go.name =  (map.mapPosition.x + "   " + map.mapPosition.y) ;
                    go.transform.position = map.worldPosition;
                    Position p = go.AddComponent<Position>();
                    p.setPosition(map.mapPosition, map.mapID);
                }

                mapes[i, j] = map;
                id++;
            }
            // Yields after columns 0, 5, 10 and so on to spread the build over frames, so readers
            // must wait until the coroutine ends.
            if(i % 5 == 0)
            {
                yield return null;
            }
        }

    }


    /// <summary>
    /// Scratch fields for getMapes(Vector2, Vector3), overwritten on every call.
    /// </summary>
    int x;
    int y;
    Map map;
    Map _mMap;
    Vector2 point;
    #endregion
}
