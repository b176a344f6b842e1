/*
 * Draws each player's sign cells on screen every frame, once for each camera. Execute pairs every
 * camera entity with every player, and DrawSign clips the player's sign box to that camera's box
 * through getBoundary. It then scans the clipped area cell by cell in map coordinates and draws
 * the player's sign mesh on cells whose map entry is a sign or sign path carrying that player's
 * id. Nothing is drawn while the player is in home. getBoundary is public and static, and with the
 * capture flag set it clips the capture box instead.
 */
using UnityEngine;
using Entitas;

public class RendererSignSystem : IInitializeSystem, IExecuteSystem {
    /// <summary>
    /// Groups are live views of the game context, so players and cameras added later are picked up
    /// without rebuilding them.
    /// </summary>
    IGroup<GameEntity> playerGroup;
    IGroup<GameEntity> cameraGroup;
    private Contexts ctx;

    public RendererSignSystem (Contexts ctx) {
        this.ctx = ctx;
        playerGroup = ctx.game.GetGroup (GameMatcher.AllOf (GameMatcher.Player));
        cameraGroup = ctx.game.GetGroup (GameMatcher.AllOf (GameMatcher.Camera));
    }

    public void Initialize () { }

    /// <summary>
    /// Working values are held as fields and overwritten on each call rather than declared as
    /// locals.
    /// </summary>
    Map map;
    Vector3 worldPosition;
    Vector2 mapPosition;
    int num;
    Vector3 maxPosition, minPosition;
    Map minMap, maxMap;
    bool overlaps;
    float targetValue, value, minX, maxX, minY, maxY;
    static Vector3 minX3, maxX3, minY3, maxY3;
    public void Execute () {
        foreach (var camera in cameraGroup.GetEntities ()) {
            foreach (var item in playerGroup.GetEntities ()) {

                DrawSign (item, camera);
            }
        }
    }
    void DrawSign (GameEntity player, GameEntity camera) {

        getBoundary (player, camera, false, out minX, out maxX, out minY, out maxY, out overlaps);
        if (!overlaps) {
            return;
        }

        if (!player.playerInHome.value) {
            // The clipped bounds are floats; casting truncates them to integers and the loop
            // widens the range by one cell on each side, so partly covered edge cells are still
            // visited. For example minX 2.6 and maxX 5.2 give columns 1 to 6.
            for (int i = (int) minX - 1; i <= (int) maxX + 1; i++) {
                for (int j = (int) minY - 1; j <= (int) maxY + 1; j++) {
                    mapPosition = Vector2.right * i + Vector2.up * j;
                    map = MapTools.instance.getMapes (mapPosition);
                    if ((map.mapType == MapType.sign  || map.mapType == MapType.signPath)) {
                        // The scan can reach cells of other players, so the id check keeps only
                        // this player's, and isInScreen skips margin cells that fall outside the
                        // view.
                        if (map.signID == player.iD.id && MapTools.instance.isInScreen (map.worldPosition)) {
                            Draw.instance.draw (player.playerSignRenderer.mesh, map.worldPosition, player.playerSignRenderer.mat, player.playerSignRenderer.depth, player.playerSignRenderer.angle, player.playerSignRenderer.alpha, player.playerSignRenderer.scale.x, player.playerSignRenderer.scale.y);
                        }

                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Clips the player's capture box when the flag is set, or their sign box otherwise, to the
    /// camera box. overlaps is false when they do not overlap; touching edges count as no overlap.
    /// </summary>
    public static void getBoundary (GameEntity player, GameEntity cameraEntity, bool caputre, out float _minX, out float _maxX, out float _minY, out float _maxY, out bool overlaps) {

        // Both branches run the same test and clamp and differ only in which boundary component
        // they read. Each boundary stores four points, and only the x of minX and maxX and the y
        // of minY and maxY are used.
        if (caputre) {
            if (player.captureBoundary.maxX.x <= cameraEntity.cameraBoundary.minX.x ||
                player.captureBoundary.maxY.y <= cameraEntity.cameraBoundary.minY.y ||
                player.captureBoundary.minX.x >= cameraEntity.cameraBoundary.maxX.x ||
                player.captureBoundary.minY.y >= cameraEntity.cameraBoundary.maxY.y) {
                overlaps = false;
                // Out parameters must be assigned before returning, so the bounds are zeroed; read
                // overlaps before using them.
                _minX = 0;
                _maxX = 0;
                _minY = 0;
                _maxY = 0;
                return;
            }
            overlaps = true;
            // Each clamp keeps the larger minimum and the smaller maximum. For a box with x from 2
            // to 10 and a camera with x from 5 to 20, _minX is 5 and _maxX is 10.
            if (player.captureBoundary.minX.x >= cameraEntity.cameraBoundary.minX.x) {
                _minX = player.captureBoundary.minX.x;
            } else {
                _minX = cameraEntity.cameraBoundary.minX.x;
            }
            if (player.captureBoundary.minY.y >= cameraEntity.cameraBoundary.minY.y) {
                _minY = player.captureBoundary.minY.y;
            } else {
                _minY = cameraEntity.cameraBoundary.minY.y;
            }
            if (player.captureBoundary.maxX.x > cameraEntity.cameraBoundary.maxX.x) {
                _maxX = cameraEntity.cameraBoundary.maxX.x;
            } else {
                _maxX = player.captureBoundary.maxX.x;
            }
            if (player.captureBoundary.maxY.y > cameraEntity.cameraBoundary.maxY.y) {
                _maxY = cameraEntity.cameraBoundary.maxY.y;

            } else {
                _maxY = player.captureBoundary.maxY.y;
            }
        } else {
            if (player.signBoundary.maxX.x <= cameraEntity.cameraBoundary.minX.x ||
                player.signBoundary.maxY.y <= cameraEntity.cameraBoundary.minY.y ||
                player.signBoundary.minX.x >= cameraEntity.cameraBoundary.maxX.x ||
                player.signBoundary.minY.y >= cameraEntity.cameraBoundary.maxY.y) {
                overlaps = false;
                _minX = 0;
                _maxX = 0;
                _minY = 0;
                _maxY = 0;
                return;
            }
            overlaps = true;
            if (player.signBoundary.minX.x >= cameraEntity.cameraBoundary.minX.x) {
                _minX = player.signBoundary.minX.x;
            } else {
                _minX = cameraEntity.cameraBoundary.minX.x;
            }
            if (player.signBoundary.minY.y >= cameraEntity.cameraBoundary.minY.y) {
                _minY = player.signBoundary.minY.y;
            } else {
                _minY = cameraEntity.cameraBoundary.minY.y;
            }
            if (player.signBoundary.maxX.x > cameraEntity.cameraBoundary.maxX.x) {
                _maxX = cameraEntity.cameraBoundary.maxX.x;
            } else {
                _maxX = player.signBoundary.maxX.x;
            }
            if (player.signBoundary.maxY.y > cameraEntity.cameraBoundary.maxY.y) {
                _maxY = cameraEntity.cameraBoundary.maxY.y;
            } else {
                _maxY = player.signBoundary.maxY.y;
            }
        }
    }
}
