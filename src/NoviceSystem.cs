/*
 * Moves entities tagged Novice through a fixed sequence of NoviceType stages as they reach set
 * cells. Initialize must run before Execute, because it caches the five target cells around the
 * map's half-size point. Each frame, a non-AI entity standing on the cell for its current stage
 * moves on: up, right, down, gohome, two, kill. It is stopped on every advance except the one from
 * gohome to two. AI entities are only stopped in one column.
 */
using UnityEngine;
using Entitas;
using Model;


public class NoviceSystem : IInitializeSystem, IExecuteSystem
{
    IGroup<GameEntity> noviceGroup;
    Map homeMap;
    Map topMap;
    Map rightMap;
    Map downMap;
    Map killMap;
    public NoviceSystem(Contexts ctx)
    {
        noviceGroup = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Novice));
    }

    public void Initialize()
    {
        // Targets are offsets from half of maxX and maxY. For example, maxX=40 and maxY=30 give
        // (20,15), so topMap is (20,22), rightMap (27,22), downMap (27,15) and killMap (5,15).
        int x = MapTools.instance.maxX / 2;
        int y = MapTools.instance.maxY / 2;
        homeMap = MapTools.instance.getMapes(x, y);
        topMap = MapTools.instance.getMapes(x, y + 7);
        rightMap = MapTools.instance.getMapes(x + 7, y + 7);
        downMap = MapTools.instance.getMapes(x + 7, y);
        killMap = MapTools.instance.getMapes(x - 15, y);
    }

    public void Execute()
    {
        foreach (var e in noviceGroup.GetEntities())
        {
            if (e.isAI)
            {
                // Only x is compared, against killMap's column, so an AI entity stops anywhere in
                // that column.
                if (e.playerLocation.value.x == MapTools.instance.maxX / 2 - 15)
                {
                    e.ReplaceMove(false);
                }
                continue;
            }

            if (e.noviceType.value == NoviceType.up) {
                // The up, right and down stages advance only while the entity's move flag is true.
                if (e.playerLocation.value.x == topMap.mapPosition.x && e.playerLocation.value.y == topMap.mapPosition.y && e.move.value)
                {
                    e.ReplaceMove(false);
                    e.ReplaceNoviceType(NoviceType.right);
                }

            } else if (e.noviceType.value == NoviceType.right) {
                if (e.playerLocation.value.x == rightMap.mapPosition.x && e.playerLocation.value.y == rightMap.mapPosition.y && e.move.value) {

                    e.ReplaceMove(false);
                    e.ReplaceNoviceType(NoviceType.down);
                }

            } else if (e.noviceType.value == NoviceType.down) {
                if (e.playerLocation.value.x == downMap.mapPosition.x && e.playerLocation.value.y == downMap.mapPosition.y && e.move.value) {
                    e.ReplaceMove(false);
                    e.ReplaceNoviceType(NoviceType.gohome);
                }
            } else if (e.noviceType.value == NoviceType.gohome) {
                // Unlike the other stages, reaching home does not stop the entity; it only
                // switches the stage to two.
                if (e.playerLocation.value.x == homeMap.mapPosition.x && e.playerLocation.value.y == homeMap.mapPosition.y) {
                    e.ReplaceNoviceType(NoviceType.two);
                }

            } else if (e.noviceType.value == NoviceType.two) {
                if (e.playerLocation.value.x == killMap.mapPosition.x && e.playerLocation.value.y == killMap.mapPosition.y && e.noviceType.value != NoviceType.kill) {
                    e.ReplaceMove(false);
                    e.ReplaceNoviceType(NoviceType.kill);
                }
            }
        }
    }
}
