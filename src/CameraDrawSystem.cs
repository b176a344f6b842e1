/*
 * Draws, on each Execute, every map cell inside the camera's boundary plus a one-cell ring around
 * it, by issuing immediate mesh draws through Draw. For each cell it reads the cell record from
 * MapTools and picks what to draw from the cell type: a fading overlay of the previous capturer,
 * wall meshes, gas meshes, the current capturer's overlay, or a warning marker. Capture and sign
 * overlays grow by easing a per-cell scale toward its target and writing the record back through
 * MapTools, so the animation state lives in the map rather than in this system. Groups are built
 * once and re-read every pass, so entities added later are picked up.
 */
using Entitas;
using UnityEngine;

public class CameraDrawSystem : IInitializeSystem, IExecuteSystem
{
    Contexts ctx;

    IGroup<GameEntity> cameraGroup;
    IGroup<GameEntity> playerGroup;
    IGroup<GameEntity> wallGroup;
    IGroup<GameEntity> gasGroup;

    Vector2 point;
    int index;
    /// <summary>
    /// Scratch slot for the current cell's record. Each cell reads it fresh from MapTools before
    /// use, and changes reach the map only through the setMapsStatus and setMapesStatus calls
    /// below.
    /// </summary>
    Map map;

    float value;
    float time;

    public CameraDrawSystem(Contexts ctx)
    {
        this.ctx = ctx;
        // Entitas groups are live views kept by the context, so querying them once here is enough;
        // their contents follow entities gaining or losing Camera, Player, Wall or Gas.
        this.cameraGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera));
        this.playerGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));
        this.wallGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Wall));
        this.gasGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Gas));
    }

    public void Execute()
    {
        // Each camera redraws its own window. With two cameras, cells they share are drawn twice
        // and their scale easing advances twice in one pass.
        foreach (GameEntity cameraEntity in cameraGroup.GetEntities())
        {
            // 从摄像机上方向下绘制
            for (int y = (int)cameraEntity.cameraBoundary.maxY.y + 1; y >= (int)cameraEntity.cameraBoundary.minY.y - 1; y--)
            {
                // Bounds are truncated to int and widened by one cell on every side. For example,
                // minX.x 3.7 and maxX.x 10.2 cover x = 2 through 11, so partly visible edge cells
                // still get drawn.
                for (int x = (int)cameraEntity.cameraBoundary.minX.x - 1; x <= (int)cameraEntity.cameraBoundary.maxX.x + 1; x++)
                {
                    #region 遮罩地图绘制
                    #region 超出边界地图不绘制
                    // The widened window can reach past the map, so cells outside 0..maxX-1 and
                    // 0..maxY-1 are skipped before getMapes is asked for them.
                    if (x < 0 || y < 0 || x >= MapTools.instance.maxX || y >= MapTools.instance.maxY)
                    {
                        continue;
                    }
                    #endregion

                    #region 绘制遮罩
                    map = MapTools.instance.getMapes(x, y);

                    // 绘制上次遮罩
                    if (map.lastCaptureID != 0)
                    {
                        // A fading overlay from the last capturer only draws on baseMap cells. On
                        // any other cell type the previous owner is cleared at once without
                        // drawing.
                        if (map.mapType == MapType.baseMap)
                        {
                            // Only the player whose ID equals lastCaptureID is drawn. If that
                            // player is no longer in the group, nothing draws, lastCaptureID stays
                            // set and the scale stops easing.
                            foreach (GameEntity playerEntity in playerGroup.GetEntities())
                            {
                                if (playerEntity.iD.id == map.lastCaptureID)
                                {
                                    // 上次遮罩缩放
                                    if (map.captureScale != map.targetCaptureScale)
                                    {
                                        // Easing moves 10% of the remaining gap per pass. From 0
                                        // toward 1 the scale reads 0.1, 0.19, 0.271, and the gap
                                        // 0.9^n first falls to 0.05 or less on the 29th pass,
                                        // where the snap below ends it.
                                        map.captureScale = Mathf.Lerp(map.captureScale, map.targetCaptureScale, 0.1f);
                                        if (Mathf.Abs(map.captureScale - map.targetCaptureScale) <= 0.05f)
                                        {
                                            map.captureScale = map.targetCaptureScale;
                                            // Reaching the target also ends the fade: with
                                            // lastCaptureID cleared, the cell skips this whole
                                            // block on later passes.
                                            map.lastCaptureID = 0;
                                        }
                                        // Stores the new scale and ID so the next pass continues
                                        // from here.
                                        MapTools.instance.setMapsStatus(x, y, map);
                                    }

                                    // 绘制上次遮罩
                                    Draw.instance.draw(
                                        playerEntity.playerCaptureRenderer.mesh,
                                        map.worldPosition,
                                        playerEntity.playerCaptureRenderer.mat,
                                        playerEntity.playerCaptureRenderer.depth,
                                        playerEntity.playerCaptureRenderer.angle,
                                        playerEntity.playerCaptureRenderer.alpha,
                                        playerEntity.playerCaptureRenderer.scale.x * map.captureScale,
                                        playerEntity.playerCaptureRenderer.scale.y * map.captureScale);
                                }
                            }
                        }
                        else
                        {
                            // 重置
                            map.lastCaptureID = 0;
                            MapTools.instance.setMapsStatus(map);
                        }
                    }
                    #endregion
                    #endregion

                    #region 墙体和方块绘制
                    // Wall cells can draw two layers: first the shared single-wall mesh, when the
                    // cell is flagged and GameCtrl has both a mesh and a material, then every wall
                    // entity's mesh.
                    if (map.mapType == MapType.wall)
                    {
                        #region 超级晶石绘制
                        if (map.wallSingle && GameCtrl.wallSingleMat != null && GameCtrl.wallSingleMesh != null)
                        {
                            Draw.instance.draw(
                                GameCtrl.wallSingleMesh,
                                map.worldPosition,
                                GameCtrl.wallSingleMat,
                                DrawDepth.wall,
                                (int)map.wallAngle,
                                1f,
                                GameCtrl.wallSingleSize.x,
                                GameCtrl.wallSingleSize.y);
                        }
                        #endregion

                        #region 普通晶石绘制
                        // Wall entities act as templates. Each is drawn at this cell's position
                        // with its own mesh, material, depth, angle, alpha and scale, so every
                        // wall cell shows every wall entity.
                        foreach (GameEntity wallEntity in wallGroup.GetEntities())
                        {
                            Draw.instance.draw(
                                wallEntity.mesh.value,
                                map.worldPosition,
                                wallEntity.material.value,
                                (int)wallEntity.depth.value,
                                (int)wallEntity.angle.value,
                                wallEntity.alpha.value,
                                wallEntity.scale.value.x,
                                wallEntity.scale.value.y);
                        }
                        #endregion
                    }
                    #endregion

                    #region 天灾绘制
                    // Gas cells follow the same template rule as walls, drawing each Gas entity at
                    // the cell.
                    if (map.mapType == MapType.Gas)
                    {
                        foreach (GameEntity gasEntity in gasGroup.GetEntities())
                        {
                            Draw.instance.draw(
                                gasEntity.mesh.value,
                                map.worldPosition,
                                gasEntity.material.value,
                                (int)gasEntity.depth.value,
                                (int)gasEntity.angle.value,
                                gasEntity.alpha.value,
                                gasEntity.scale.value.x,
                                gasEntity.scale.value.y);
                        }
                    }
                    #endregion

                    #region 绘制场外玩家遮罩
                    // A capture cell draws the overlay of the player in captureID. If that player
                    // is flagged noHealth, the cell draws nothing and its scale does not ease.
                    if (map.mapType == MapType.capture)
                    {
                        foreach (GameEntity playerEntity in playerGroup.GetEntities())
                        {
                            if (playerEntity.iD.id == map.captureID)
                            {
                                if (playerEntity.noHealth.noHealth)
                                {
                                    // This moves on to the next player rather than leaving the
                                    // cell.
                                    continue;
                                }

                                #region 目标值设置
                                // Owning a capture cell always targets full size 1, whatever
                                // target was stored before, and the scale then grows from its
                                // stored value.
                                if (map.targetCaptureScale != 1f)
                                {
                                    map.targetCaptureScale = 1f;
                                }
                                #endregion

                                #region 遮罩缩放
                                if (map.captureScale != map.targetCaptureScale)
                                {
                                    map.captureScale = Mathf.Lerp(map.captureScale, map.targetCaptureScale, 0.1f);
                                    if (Mathf.Abs(map.captureScale - map.targetCaptureScale) <= 0.05f)
                                    {
                                        map.captureScale = map.targetCaptureScale;
                                    }
                                    // Writes the eased scale back, keyed by the cell's
                                    // mapPosition.
                                    MapTools.instance.setMapesStatus(map.mapPosition, map);
                                }
                                #endregion

                                #region 重置lastCaptureID
                                if (map.lastCaptureID != 0)
                                {
                                    map.lastCaptureID = 0;
                                    MapTools.instance.setMapesStatus(map.mapPosition, map);
                                }
                                #endregion

                                #region 遮罩绘制
                                // Overlay size is the renderer's base scale times the eased
                                // factor; for example, base 1.2 at captureScale 0.5 draws at 0.6.
                                Draw.instance.draw(
                                    playerEntity.playerCaptureRenderer.mesh,
                                    map.worldPosition,
                                    playerEntity.playerCaptureRenderer.mat,
                                    playerEntity.playerCaptureRenderer.depth,
                                    playerEntity.playerCaptureRenderer.angle,
                                    playerEntity.playerCaptureRenderer.alpha,
                                    playerEntity.playerCaptureRenderer.scale.x * map.captureScale,
                                    playerEntity.playerCaptureRenderer.scale.y * map.captureScale);
                                #endregion
                            }
                        }
                    }
                    #endregion

                    #region 绘制场外玩家警示
                    // sign and signPath cells both draw a warning marker for the player in
                    // signID. The warning uses its own scale pair, separate from the capture
                    // overlay.
                    if (map.mapType == MapType.sign || map.mapType == MapType.signPath)
                    {
                        foreach (GameEntity playerEntity in playerGroup.GetEntities())
                        {
                            if (playerEntity.iD.id == map.signID)
                            {
                                // As with capture cells, a noHealth player's marker is neither
                                // eased nor drawn.
                                if (playerEntity.noHealth.noHealth)
                                {
                                    continue;
                                }

                                #region 目标值设置
                                if (map.targetSignScale != 1f)
                                {
                                    map.targetSignScale = 1f;
                                }
                                #endregion

                                #region 遮罩缩放
                                if (map.signScale != map.targetSignScale)
                                {
                                    // Uses the same 10% easing and 0.05 snap as the capture
                                    // overlay, applied to signScale.
                                    map.signScale = Mathf.Lerp(map.signScale, map.targetSignScale, 0.1f);
                                    if (Mathf.Abs(map.signScale - map.targetSignScale) <= 0.05f)
                                    {
                                        map.signScale = map.targetSignScale;
                                    }
                                    MapTools.instance.setMapesStatus(map.mapPosition, map);
                                }
                                #endregion

                                #region 遮罩绘制
                                Draw.instance.draw(
                                    playerEntity.playerSignRenderer.mesh,
                                    map.worldPosition,
                                    playerEntity.playerSignRenderer.mat,
                                    playerEntity.playerSignRenderer.depth,
                                    playerEntity.playerSignRenderer.angle,
                                    playerEntity.playerSignRenderer.alpha,
                                    playerEntity.playerSignRenderer.scale.x * map.signScale,
                                    playerEntity.playerSignRenderer.scale.y * map.signScale);
                                #endregion
                            }
                        }
                    }
                    #endregion
                }
            }
        }
    }

    public void Initialize()
    {
    }
}
