/*
 * Each frame, for every camera and player pair, draws the player's captured tiles inside the area
 * that RendererSignSystem.getBoundary returns for that camera. Nothing is drawn unless
 * AIActionCtrl.instance.isCaptrue is set. For each tile, isCaptrueInCamera, an on-screen check and
 * isCaptrueRenderer must all pass. A drawn tile uses the mesh, material, depth, angle, alpha and
 * scale of the player's playerCaptureRenderer at the tile's world position.
 */
using DarkTonic.MasterAudio;
using Entitas;
using UnityEngine;

public class PlayerCaptureRenderderSystem : IInitializeSystem,  IExecuteSystem
{
    private IGroup<GameEntity> cameraGroup;
    private IGroup<GameEntity> playerGroup;
    private Map map;
    private Vector3 worldPosition;
    private Vector2 mapPosition;
    private int num;
    private Vector3 maxPosition;
    private Vector3 minPosition;
    private Map minMap;
    private Map maxMap;
    private bool istrue = true;
    private bool overlaps;
    private float targetValue;
    private float value;
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;
    public PlayerCaptureRenderderSystem(Contexts ctx)
    {
        playerGroup = ctx.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.Player));
        cameraGroup = ctx.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.Camera));
    }

    public void Initialize()
    {
    }
    public void Execute()
    {
        // With several cameras, each player's tiles are drawn once per camera.
        foreach (var camera in cameraGroup.GetEntities())
        {
            foreach (var player in playerGroup.GetEntities())
            {
                DrawCapture(player, camera);
            }
        }
    }

    private void DrawCapture(GameEntity player, GameEntity camera)
    {
        if (!AIActionCtrl.instance.isCaptrue)
        {
            return;
        }

        // overlaps comes back false when RendererSignSystem.getBoundary yields no usable area, and
        // then nothing is drawn for this player.
        RendererSignSystem.getBoundary(player, camera, true, out minX, out maxX, 
            out minY, out maxY, out overlaps);

        if (!overlaps)
        {
            return;
        }

        // Columns run from minX to maxX, while the rows take one extra row beyond minY and maxY on
        // each side.
        for (int i = (int)minX; i <= (int)maxX; i++)
        {
            for (int j = (int)minY - 1; j <= (int)maxY + 1; j++)
            {
                mapPosition = Vector2.right * i + Vector2.up * j;
                map = MapTools.instance.getMapes(mapPosition);
                // The player's own signPath tiles count as captured and are drawn as well.
                if (map.mapType == MapType.capture || map.mapType == MapType.signPath)
                {
                    if (map.captureID == player.iD.id)
                    {
                        num = MapTools.instance.getMapsIndex(mapPosition);
                        // targetValue is never assigned, so value stays at its
                        // default of 0.
                        value = targetValue;

                        worldPosition = MapTools.instance.getMaps(num).worldPosition;
                        // These flags are checked per tile, so turning one off skips the drawing
                        // but still runs the full loops.
                        if (!AIActionCtrl.instance.isCaptrueInCamera)
                        {
                            continue;
                        }
                        if (MapTools.instance.isInScreen(worldPosition))
                        {
                            if (!AIActionCtrl.instance.isCaptrueRenderer)
                            {
                                continue;
                            }

                            Draw.instance.draw(player.playerCaptureRenderer.mesh,
                                worldPosition, player.playerCaptureRenderer.mat,
                                player.playerCaptureRenderer.depth,
                                player.playerCaptureRenderer.angle,
                                player.playerCaptureRenderer.alpha,
                                player.playerCaptureRenderer.scale.x,
                                player.playerCaptureRenderer.scale.y);
                        }
                    }
                }
            }
        }
    }
}
