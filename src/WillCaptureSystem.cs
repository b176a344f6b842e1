/*
 * Turns a returning player's sign trail into captured territory and then fills the areas that
 * trail encloses. Players whose in-home value is true are processed when PlayerInHome is added or
 * replaced, and only while the AI controller's willCapture flag is on. setWillCapture first
 * converts the player's sign cells with setMyCapture. It then sweeps each column of the capture
 * box between its lowest and highest owned cells and sorts unowned cells into capture candidates
 * and exclusions. Exclusions spread to neighboring candidates through the six directions of
 * getNearPosition, and the candidates that remain are captured, with kills credited when other
 * players' cells are taken.
 */
using Entitas;
using UnityEngine;
using System.Collections.Generic;

public class WillCaptureSystem  : ReactiveSystem<GameEntity> {


    IGroup<GameEntity> players;
    /// <summary>
    /// Per-cell scratch flags indexed like the map: 1 marks a cell visited as a fill candidate in
    /// the current sweep. The array starts with one element and is resized to the map length on
    /// first use.
    /// </summary>
    int[] mapstatus;
    int[] pointstatus;
    int[] notCapturestatus;
    int index;
    Vector2 point=Vector2.zero,
            _Point;
    List<Vector2> pointList=new List<Vector2> ();
    List<Vector2> notCapturePointList=new List<Vector2> ();
    /// <summary>
    /// Cell indices chosen to be captured at the end of the sweep.
    /// </summary>
    List<int> pointListInt=new List<int> ();
    /// <summary>
    /// Cell indices ruled out of the fill; the final pass spreads this set to neighboring
    /// candidates.
    /// </summary>
    List<int> notCapturePointListInt=new List<int> ();
    List<Vector2> captureWall=new List<Vector2> ();
    bool tag;
    /// <summary>
    /// Working values reused in setWillCapture; minY and maxY hold the owned span of the current
    /// column.
    /// </summary>
    int _index,minY,maxY;
    Map leftUpMap,leftDownMap,rightUpMap,rightDownMap,map;
    public WillCaptureSystem (Contexts ctx) : base(ctx.game) {
        players=ctx.game.GetGroup (GameMatcher.AllOf (GameMatcher.Player));
        mapstatus=new int[1];
        notCapturestatus=new int[1];
        pointstatus=new int[1];
    }

    protected override void Execute (List<GameEntity> entities) {   
    // Returning here drops the collected players for this cycle, so each of them is handled only
    // on its next in-home change.
    if(!AIActionCtrl.instance.willCapture){
        return;
    }     
        foreach (var item in entities) {
            setWillCapture(item);
        }
    }

    protected override bool Filter (GameEntity entity) {
        // The trigger fires on add and replace, so a player whose in-home value was replaced with
        // false is collected and then dropped here.
        return entity.playerInHome.value;
    }

    protected override ICollector<GameEntity> GetTrigger (IContext<GameEntity> context) {
        return context.CreateCollector (GameMatcher.AllOf (GameMatcher.Player,GameMatcher.PlayerInHome));
    }
    void setWillCapture (GameEntity game) {
        // A newly allocated array is all zeros, so a resize also clears every will-capture mark.
        if(mapstatus.Length!=MapTools.instance.length){
            mapstatus=new int[MapTools.instance.length];
        }
        if (game.hasPlayerInHome&& game.playerInHome.value) {
            pointListInt.Clear();
            notCapturePointListInt.Clear();
            // The sign box is widened by one cell on each side. Each of this player's sign cells,
            // plain sign or sign path, becomes captured here, and setMyCapture grows the capture
            // box, so the sweeps below already cover the trail.
            for (int i = (int)game.signBoundary.minX.x - 1; i <= game.signBoundary.maxX.x + 1; i++) {
                        for (int j = (int)game.signBoundary.minY.y - 1; j <= game.signBoundary.maxY.y +1; j++) {
                            point = Vector2.right * i + Vector2.up * j;
                            index=MapTools.instance.getMapsIndex(point);
                            if (isMySign(game,index)) {
                                setMyCapture(game,index);
                            }
                          }
            }
            // Collapses the sign box to a single point at the trail's end position, since the
            // trail has just been turned into capture.
            game.ReplaceSignBoundary (game.playerStartEnd.endMapPosition, game.playerStartEnd.endMapPosition, game.playerStartEnd.endMapPosition, game.playerStartEnd.endMapPosition);
            for (int i = (int)game.captureBoundary.minX.x - 1; i <= game.captureBoundary.maxX.x + 1; i++) {
                for (int j = (int)game.captureBoundary.minY.y - 1; j <= game.captureBoundary.maxY.y +1; j++) {
                    point = Vector2.right * i + Vector2.up * j;
                    index=MapTools.instance.getMapsIndex(point);
                    
                     // Clears will-capture marks over the enlarged capture box plus a one-cell
                     // margin, so marks from an earlier sweep do not count as reachable.
                     mapstatus[index]=0;
                }
            }
            // For each column, the first loop scans up from one cell below the box for the lowest
            // owned cell and records the cell beneath it as excluded; the second scans down from
            // the box top for the highest owned cell and records the cell above it. Owned cells at
            // y 3 and 8 give minY 3, maxY 8 and exclusions at y 2 and 9.
            for (int i = (int)game.captureBoundary.minX.x - 1; i <= game.captureBoundary.maxX.x + 1; i++) {
                minY=0;
                maxY=0;
                for (int j = (int)game.captureBoundary.minY.y - 1; j <= game.captureBoundary.maxY.y + 1; j++) {
                    point = Vector2.right * i + Vector2.up * j;
                    index=MapTools.instance.getMapsIndex(point);
                     if (isMyCapture(game,index)) {
                        minY=(int)point.y;
                        notCapturePointListInt.Add(MapTools.instance.getMapsIndex(point+Vector2.down));
                        break;
                    } 
                }
                  for (int j = (int)game.captureBoundary.maxY.y; j >= game.captureBoundary.minY.y; j--) {
                    point = Vector2.right * i + Vector2.up * j;
                    index=MapTools.instance.getMapsIndex(point);
                    if (isMyCapture(game,index)) {
                        maxY=(int)point.y;
                        notCapturePointListInt.Add(MapTools.instance.getMapsIndex(point+Vector2.up));
                        break;
                    } 
                }
                // A column with fewer than two distinct owned cells has no interior span and is
                // skipped; minY and maxY are reset for each column, so a column without owned
                // cells is skipped too.
                if(maxY>minY){
                    for (int j =minY; j <= maxY; j++) {                   
                    point = Vector2.right * i + Vector2.up * j;
                     index=MapTools.instance.getMapsIndex(point);

                    // Cells in the box's last column are never filled, because an unowned one
                    // there is always excluded; every other unowned cell in the span is tested
                    // against its diagonal neighbors.
                    if (i < (int)game.captureBoundary.maxX.x) {
                        if (!isMyCapture(game,index)) {
                          map=MapTools.instance.getMapes(point);
                          
                          leftUpMap=getNearMaps(map,Direction.leftUp);
                          leftDownMap=getNearMaps(map,Direction.leftDown);
                          rightUpMap=getNearMaps(map,Direction.rightUp);
                          rightDownMap=getNearMaps(map,Direction.rightDown);

                          // A cell is considered only when both of its left-side neighbors are
                          // owned or already marked in this sweep, so candidates grow rightward
                          // from owned territory. It is queued for capture when both right-side
                          // neighbors are owned and excluded otherwise, and it is marked as
                          // visited in either case.
                          if ((isMyCapture(game,leftUpMap.mapPosition) || isMyWillCapture(leftUpMap.mapPosition))) {
                            if ((isMyCapture(game,leftDownMap.mapPosition) || isMyWillCapture(leftDownMap.mapPosition))) {
                                if (isMyCapture(game,leftUpMap.mapPosition)&& isMyCapture(game,leftDownMap.mapPosition)
                                    &&!notCapturePointListInt.Contains(index)) {
                                    notCapturePointListInt.Add(index);
                                }
                                // A marked left neighbor now has a candidate to its right, so it
                                // moves from the excluded list to the capture list.
                                if (isMyWillCapture(leftDownMap.mapPosition)) {
                                    _index=MapTools.instance.getMapsIndex(leftDownMap.mapPosition);
                                    if(notCapturePointListInt.Contains(_index)){
                                        notCapturePointListInt.Remove(_index);
                                    }
                                    if(!pointListInt.Contains(_index)){
                                        pointListInt.Add(_index);
                                    }
                                    
                                }
                                if (isMyWillCapture(leftUpMap.mapPosition)) {
                                    _index=MapTools.instance.getMapsIndex(leftUpMap.mapPosition);
                                    if(notCapturePointListInt.Contains(_index)){
                                        notCapturePointListInt.Remove(_index);
                                    }
                                    if(!pointListInt.Contains(_index)){
                                        pointListInt.Add(_index);
                                    }
                                    
                                    
                                }
                                if ((isMyCapture(game,rightDownMap.mapPosition)&& isMyCapture(game,rightUpMap.mapPosition))) {
                                  if(!pointListInt.Contains(index)){
                                        pointListInt.Add(index);
                                  }
                                  if(notCapturePointListInt.Contains(index)){
                                    notCapturePointListInt.Remove(index);
                                  }
                                }
                                else if(!notCapturePointListInt.Contains(index)){
                                    notCapturePointListInt.Add(index);
                                }
                              
                            // Marking lets cells in the next column treat this one as a reachable
                            // left neighbor.
                            setMyWillCapture(MapTools.instance.getMapsIndex(point));
                            }
                        }
                    }                         
                    }else
                    if(!isMyCapture(game,index)) {
                       notCapturePointListInt.Add(index);
                    }
                 }
                }else
                continue;
            }
            
            foreach (var item in pointListInt) {
                point=MapTools.instance.getMaps(item).mapPosition;
            }
            foreach (var item in notCapturePointListInt) {
                 point=MapTools.instance.getMaps(item).mapPosition;
            }

            // The list is read by index and Count is checked on every pass, so exclusions added
            // during the loop are processed too. Each exclusion removes itself and its six
            // neighbors from the capture list and passes excluded neighbors on, which floods
            // exclusion through every candidate region touching an excluded cell. The loop ends
            // because the capture list holds distinct cells and nothing is added back to it here.
            for(int i=0;i<notCapturePointListInt.Count;i++){
                point=MapTools.instance.getMaps(notCapturePointListInt[i]).mapPosition;
                if(pointListInt.Contains(notCapturePointListInt[i])){
                        pointListInt.Remove(notCapturePointListInt[i]);
                    }
                _Point=getNearPosition(point , Direction.up);
                _index=MapTools.instance.getMapsIndex(_Point);
                if(pointListInt.Contains(_index)){
                    pointListInt.Remove(_index);
                    notCapturePointListInt.Add(_index);
                }

                _Point=getNearPosition(point , Direction.rightUp);
                _index=MapTools.instance.getMapsIndex(_Point);
                if(pointListInt.Contains(_index)){
                    pointListInt.Remove(_index);
                    notCapturePointListInt.Add(_index);
                }

                _Point=getNearPosition(point , Direction.rightDown);
                _index=MapTools.instance.getMapsIndex(_Point);
                if(pointListInt.Contains(_index)){
                    pointListInt.Remove(_index);
                    notCapturePointListInt.Add(_index);
                }
                _Point=getNearPosition(point , Direction.down);
                _index=MapTools.instance.getMapsIndex(_Point);
                if(pointListInt.Contains(_index)){
                    pointListInt.Remove(_index);
                    notCapturePointListInt.Add(_index);
                }

                _Point=getNearPosition(point , Direction.leftUp);
                _index=MapTools.instance.getMapsIndex(_Point);
                if(pointListInt.Contains(_index)){
                    pointListInt.Remove(_index);
                    notCapturePointListInt.Add(_index);
                }

                _Point=getNearPosition(point , Direction.leftDown);
                _index=MapTools.instance.getMapsIndex(_Point);
                if(pointListInt.Contains(_index)){
                    pointListInt.Remove(_index);
                    notCapturePointListInt.Add(_index);
                }
                
            }

            // The remaining candidates are enclosed cells; capturing them also grows the capture
            // box and may credit kills.
            foreach (var item in pointListInt){
                setMyCapture(game,item);
            }
            game.ReplacePlayerUpdateCapture(true);
        }
    }

    /// <summary>
    /// Indexes mapstatus without a range check, so num must lie within the map length.
    /// </summary>
    public void setMyWillCapture (int num) {
            mapstatus[num] = 1;
    }

    /// <summary>
    /// Takes a cell for the player by index and writes it back through setMapsStatus. Taking
    /// another player's sign or sign path cell credits the player with killing that trail's owner.
    /// Taking another player's captured cell kills its owner only if it is the cell they stand on
    /// while in home, or their trail's start cell while out.
    /// </summary>
    public void setMyCapture (GameEntity player, int num) {
        var map=MapTools.instance.getMaps(num);
        if (map.mapType == MapType.signPath) {
            if (map.signID != player.iD.id) {
                foreach (var item in players.GetEntities ()) {
                    if (item.iD.id == map.signID) {
                        item.ReplaceKillByWho (player.iD.id, player.name.name);
                        player.ReplaceKillCount (player.killCount.value + 1);
                    }
                }
            }
            // The sign id is cleared so the cell no longer counts as anyone's trail.
            map.mapType = MapType.capture;
            map.signID = 0;
            map.captureID = player.iD.id;

        } else if (map.mapType == MapType.sign) {
            if (map.signID != player.iD.id) {
                foreach (var item in players.GetEntities ()) {
                    if (item.iD.id == map.signID) {
                        item.ReplaceKillByWho (player.iD.id, player.name.name);
                        player.ReplaceKillCount (player.killCount.value + 1);
                    }
                }
            }
            map.mapType = MapType.capture;
            map.signID = 0;
            map.captureID = player.iD.id;

        } else if (map.mapType == MapType.capture) {
            if (map.captureID != player.iD.id) {
                foreach (var item in players.GetEntities ()) {
                    if (item.iD.id == map.captureID) {
                        if (item.playerInHome.value) {
                            if (map.mapPosition == item.playerLocation.value) {
                                item.ReplaceKillByWho (player.iD.id, player.name.name);
                                player.ReplaceKillCount (player.killCount.value + 1);
                            }
                        } else {
                            if (map.mapPosition == item.playerStartEnd.startMapPosition) {
                                item.ReplaceKillByWho (player.iD.id, player.name.name);
                                player.ReplaceKillCount (player.killCount.value + 1);
                            }
                        }
                    }
                }
            }
            // A captured cell keeps its sign id, unlike the two trail cases.
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
        } else {
            map.mapType = MapType.capture;
            map.captureID = player.iD.id;
        }

        MapTools.instance.setMapsStatus (map);
        // Each bound that the cell lies beyond grows, so a diagonal cell widens both an x and a y
        // bound.
        if (map.mapPosition.x > player.captureBoundary.maxX.x) {
            player.captureBoundary.maxX = map.mapPosition;
        }
        if (map.mapPosition.x < player.captureBoundary.minX.x) {
            player.captureBoundary.minX = map.mapPosition;
        }
        if (map.mapPosition.y > player.captureBoundary.maxY.y) {
            player.captureBoundary.maxY = map.mapPosition;
        }
        if (map.mapPosition.y < player.captureBoundary.minY.y) {
            player.captureBoundary.minY = map.mapPosition;
        }
    }
    /// <summary>
    /// Out-of-range indices, negative ones included, read as not marked.
    /// </summary>
    public  bool isMyWillCapture (int num) {
        bool isTrue = false;
        if (num>=0&&num<mapstatus.Length&&mapstatus[num] == 1) {
            isTrue = true;
        }
        return isTrue;
    }

    public bool isMyWillCapture (Vector2 position) {

        return isMyWillCapture (MapTools.instance.getMapsIndex(position));
    }

    /// <summary>
    /// Counts both captured cells and sign path cells, but matches on captureID in both cases, not
    /// on signID.
    /// </summary>
    public static bool isMyCapture (GameEntity player, int num) {
        bool isTrue = false;
        if (MapTools.instance.getMaps(num).mapType == MapType.capture||MapTools.instance.getMaps(num).mapType==MapType.signPath) {
            if (MapTools.instance.getMaps(num).captureID == player.iD.id) {
                isTrue = true;
            }
        }
        return isTrue;
    }

    public static bool isMyCapture (GameEntity player, Vector2 position) {
        return isMyCapture (player, MapTools.instance.getMapsIndex(position));
    }

    /// <summary>
    /// Matches plain sign and sign path cells by signID, so a sign path cell can satisfy both this
    /// and isMyCapture.
    /// </summary>
    public static bool isMySign (GameEntity player, int num) {
        bool isTrue = false;
        Map map=MapTools.instance.getMaps(num);
        if (map.mapType == MapType.sign||map.mapType==MapType.signPath) {
            if (map.signID==player.iD.id) {
                isTrue = true;
            }
        }
        return isTrue;
    }

    public static bool isMySign (GameEntity player, Vector2 position) {
        return isMySign(player,MapTools.instance.getMapsIndex(position));
    }
    /// <summary>
    /// Shared buffer for the returning overload; the result is copied out as a Vector2 value.
    /// </summary>
    static Vector2 vec;
    public static Vector2 getNearPosition (Vector2 position, Direction direction) {
        getNearPosition(position,direction,out vec);
        return vec;
    }

    /// <summary>
    /// Neighbors on a six-neighbor grid with offset columns: odd columns put the four diagonal
    /// targets one row higher than even columns do. From (3, 5), an odd column, rightUp is (4, 6)
    /// and rightDown is (4, 5); from (4, 5), an even column, rightUp is (5, 5) and rightDown is (5,
    /// 4). A negative odd x gives a remainder of -1, which Abs turns into 1.
    /// </summary>
    public static void getNearPosition (Vector2 position, Direction direction,out Vector2 mapPosition) {
        mapPosition = Vector2.zero;
        switch (direction) {
            case Direction.up:
                mapPosition = position + Vector2.up;
                break;
            case Direction.rightUp:
                if (Mathf.Abs (position.x % 2) == 1) {
                    mapPosition = position + Vector2.right + Vector2.up;
                } else {
                    mapPosition = position + Vector2.right;
                }
                break;
            case Direction.rightDown:
                if (Mathf.Abs (position.x % 2) == 1) {
                    mapPosition = position + Vector2.right;
                } else {
                    mapPosition = position + Vector2.right + Vector2.down;
                }
                break;
            case Direction.down:
                mapPosition = position + Vector2.down;
                break;
            case Direction.leftUp:
                if (Mathf.Abs (position.x % 2) == 1) {
                    mapPosition = position + Vector2.left + Vector2.up;
                } else {
                    mapPosition = position + Vector2.left;
                }
                break;
            case Direction.leftDown:
                if (Mathf.Abs (position.x % 2) == 1) {
                    mapPosition = position + Vector2.left;
                } else {
                    mapPosition = position + Vector2.left + Vector2.down;
                }

                break;
            default:
                // Any other direction leaves the position unchanged.
                mapPosition = position;
                break;
        }
    }
     /// <summary>
     /// An off-grid input, recognized by having nullMap's type, yields nullMap instead of a lookup.
     /// The three near-map methods differ only in how they return the result.
     /// </summary>
     public static Map getNearMap (Map map, Direction direction) {
        if (map.mapType == MapTools.instance.nullMap.mapType) {
            return MapTools.instance.nullMap;
        }
        return MapTools.instance.getMapes (getNearPosition(map.mapPosition,direction));
    }
    static Vector2 v2;
    public static void getNearMap (Map map, Direction direction,out Map _map) {
        if (map.mapType == MapTools.instance.nullMap.mapType) {
           _map= MapTools.instance.nullMap;
           return;
        }
        getNearPosition(map.mapPosition,direction,out v2);
        _map= MapTools.instance.getMapes (v2);
    }
    public static Map getNearMaps(Map map,Direction direction){
        if (map.mapType == MapTools.instance.nullMap.mapType) {
            return MapTools.instance.nullMap;
        }
        Vector2 _vec=getNearPosition(map.mapPosition,direction);
        return MapTools.instance.getMapes (_vec);
    }

}

[Game]
public class PlayerSignAndCaptureComponent : IComponent {
    public List<Vector2> value;
}
