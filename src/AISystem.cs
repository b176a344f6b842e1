/*
 * Drives bot players on the hex map once per frame. Execute pauses or resumes each non-novice AI
 * entity from the global AIActionCtrl switch. aiUpdate throttles thinking with a per-entity
 * countdown, and on each think runs attackAiSign, attackSign, attackCapture, moveBySelf and
 * moveBack in that fixed order. These steps pass decisions to each other only through the entity's
 * AIAction state, NextDirection and AIGoHomePoint, so each step sees what the earlier ones chose
 * in the same think. Retreats go through goHome, which asks getNearPoint for the nearest owned
 * capture tile and falls back to getStartPosition.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Entitas;
using UnityEngine;

public class AISystem : IInitializeSystem, IExecuteSystem
{
    /// <summary>
    /// Every entity with the Player component, human and AI alike; the attack and move steps also
    /// scan it to find the local player by MyinfoData.ID.
    /// </summary>
    private IGroup<GameEntity> players;
    private List<Vector2> aiSignList = new List<Vector2>();
    private Vector2 localPosition = Vector2.zero; // ai所在的本地坐标
    private Vector2 nearPosition = Vector2.zero; // 离ai最近的信号标的点
    private Vector2 inHomeNearPosition = Vector2.zero; // 玩家在家的情况下的信号目标
    private Vector2 targetPosition = Vector2.zero; // ai最后信号的目标点
    /// <summary>
    /// Scratch holder for the random heading moveBack computes before adding or replacing
    /// NextDirection.
    /// </summary>
    private Vector3 nextDirection = Vector3.zero;
    private Vector2 point;
    /// <summary>
    /// Shared scratch tile; each method assigns it from MapTools before reading it, so it carries
    /// nothing from one call to the next.
    /// </summary>
    private Map map;
    /// <summary>
    /// Set by moveBySelf to say whether the local player entity was found and usable this think;
    /// reset at the start of every call.
    /// </summary>
    private bool hasPlayer;
    private Vector2 _point;
    /// <summary>
    /// Integer tile coordinates that getStartPosition truncates its point into before probing
    /// neighbours.
    /// </summary>
    private int x;
    private int y;

    /// <summary>
    /// Only collects the Player group; all per-AI state lives in components on each entity.
    /// </summary>
    public AISystem(Contexts ctx)
    {
        //ai
        this.players = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));
    }

    public void Initialize()
    {
    }

    public void Execute()
    {
        foreach (GameEntity item in players.GetEntities())
        {
            // Non-AI players and novice AIs are skipped entirely, so their speed is never touched
            // here.
            if (item.isAI && !item.isNovice)
            {
                if (AIActionCtrl.instance.AIAction)
                {
                    // A speed of zero, as the else branch below sets, is replaced by the move
                    // speed of property entry 1. That string is parsed with the invariant culture
                    // so "2.5" reads the same in every locale, then scaled by hexagonLength; e.g.
                    // "2" with a hexagonLength of 1.5 gives 3.
                    if (item.speed.speed == 0)
                    {
                        item.ReplaceSpeed(
                            float.Parse(MyinfoData.getPlayerPropertyConfigure(1).moveSpeed, CultureInfo.InvariantCulture) *
                            MapSetting.hexagonLength);
                    }

                    aiUpdate(item);
                }
                else
                {
                    // While the global switch is off, every qualifying AI is held still by zeroing
                    // its speed each frame; aiUpdate is not called, so its tick countdown is
                    // frozen too.
                    item.ReplaceSpeed(0);
                }
            }
        }
    }

    /// <summary>
    /// ai的思考过程
    /// </summary>
    /// <param name="ai"></param>
    private void aiUpdate(GameEntity ai)
    {
        // Thinking happens only once the countdown is zero or below. Example: aITick 3 runs 3, 2,
        // 1, then thinks at 0, one think every fourth Execute. A fractional tick of 2.5 runs 2.5,
        // 1.5, 0.5, then thinks at -0.5, also every fourth call.
        if (ai.aICurrentTick.value > 0)
        {
            ai.aICurrentTick.value -= 1;
        }
        else
        {
            // Alive and allowed to move: run the decision steps. Each checks and may overwrite the
            // AIAction state, so attackSign and attackCapture only pick a new target if the state
            // is still inHome after attackAiSign, and moveBySelf turns any remaining inHome into
            // moveForward.
            if (!ai.noHealth.noHealth && ai.move.value)
            {
                attackAiSign(ai);
                attackSign(ai);
                attackCapture(ai);
                moveBySelf(ai);
                moveBack(ai); // 系统会有重叠的部分，所以要放在最下面

                //ai测试
                if (AIActionCtrl.instance.id == ai.iD.id && !AIActionCtrl.instance.isAILog)
                {
                    // Debug output for one chosen AI: after all steps, logs its action when its id
                    // matches AIActionCtrl.instance.id and isAILog is false.
                    Debug.LogError(ai.aIAction.value.ToString());
                }
            }
            else if (ai.noHealth.noHealth && !ai.isAIRebuild && !GameCtrl.inReviving)
            {
                // A dead AI that is not already awaiting rebuild, outside a global revive, counts
                // its respawn wait down by the tick length rather than by one. Example: waitTime
                // 30 and aITick 3 raise the rebuild flag after ten thinks.
                ai.aINewConfig.currentWaitTime -= ai.aITick.value;
                if (ai.aINewConfig.currentWaitTime <= 0)
                {
                    // Reload the wait for the next death before flagging; while isAIRebuild stays
                    // set this branch no longer runs.
                    ai.aINewConfig.currentWaitTime = ai.aINewConfig.waitTime;
                    ai.isAIRebuild = true;
                }
            }

            // The countdown is reloaded after every think, including thinks where neither branch
            // applied, such as a live AI whose move flag is off.
            ai.aICurrentTick.value = ai.aITick.value;
        }
    }

    /// <summary>
    /// ai攻击信号操作
    /// </summary>
    private void attackAiSign(GameEntity ai)
    {
        // 如果正在移动攻击信号或者回城不计算目标
        if (ai.aIAction.value != AIActionType.moveBack && ai.aIAction.value != AIActionType.attackSign)
        {
            // 遍历范围内的点
            aiSignList.Clear();
            localPosition = ai.playerLocation.value; // 每次计算之前置空数据
            nearPosition = Vector2.zero; // 每次计算之前置空数据
            inHomeNearPosition = Vector2.zero; // 每次计算之前置空数据
            // Scan a square of map tiles centred on the AI's location, aiSignDistance tiles each
            // way, with bounds truncated toward zero. Example: location (10,7) and distance 3
            // visit columns 7..13 and rows 4..10, 49 tiles. The scan also runs while already in
            // attackAiSign, so the chosen sign can change on any think.
            for (int i = (int) (localPosition.x - ai.aINewConfig.aiSignDistance);
                i <= (int) (localPosition.x + ai.aINewConfig.aiSignDistance);
                i++)
            {
                for (int j = (int) (localPosition.y - ai.aINewConfig.aiSignDistance);
                    j <= (int) (localPosition.y + ai.aINewConfig.aiSignDistance);
                    j++)
                {
                    map = MapTools.instance.getMapes(i, j);
                    // 信号的攻击
                    if (map.mapType == MapType.signPoint && map.signID != ai.iD.id)
                    {
                        Map curPointMap = MapTools.instance.getMapes(ai.playerLocation.value);
                        Vector3 v = (map.worldPosition - curPointMap.worldPosition).normalized;
                        // Accept only tiles inside a cone around the AI's facing, half of
                        // aiSignAngle on either side; e.g. 90 allows 45 degrees each way. The
                        // direction is measured between world positions, from the tile the AI
                        // stands on.
                        if (Vector3.Angle(v.normalized, ai.direction.dirc.normalized) <= ai.aINewConfig.aiSignAngle / 2)
                        {
                            // Keep the nearest candidate by map distance. The running best starts
                            // at Vector2.zero, so the first accepted tile must be no farther from
                            // the AI than tile (0,0) is; with <= a later-scanned tile wins a tie.
                            if (MapTools.instance.getDistance(map.mapPosition, localPosition) <=
                                MapTools.instance.getDistance(nearPosition, localPosition))
                            {
                                nearPosition = map.mapPosition;
                            }
                        }
                    }
                    // 玩家在家的情况下
                    else if (map.mapType == MapType.mixedPoint && map.signID != ai.iD.id && map.captureID == ai.iD.id)
                    {
                        // Same cone and distance test for mixed tiles inside this AI's own
                        // captured area that carry another owner's sign, tracked separately in
                        // inHomeNearPosition.
                        Map curPointMap = MapTools.instance.getMapes(ai.playerLocation.value);
                        Vector3 v = (map.worldPosition - curPointMap.worldPosition).normalized;
                        if (Vector3.Angle(v.normalized, ai.direction.dirc.normalized) <= ai.aINewConfig.aiSignAngle / 2)
                        {
                            if (MapTools.instance.getDistance(map.mapPosition, localPosition) <=
                                MapTools.instance.getDistance(inHomeNearPosition, localPosition))
                            {
                                inHomeNearPosition = map.mapPosition;
                            }
                        }
                    }
                }
            }

            // Signs inside the AI's own area take priority over ordinary signs in range.
            // Vector2.zero also means nothing found, so tile (0,0) itself can never be chosen
            // here.
            if (inHomeNearPosition != Vector2.zero)
            {
                // Face the tile, store it as the current destination in AIGoHomePoint, switch
                // state, and place AITarget one step beyond the tile on the far side from the AI.
                ai.ReplaceNextDirection(
                    MapTools.instance.getDirectionNormalized(
                        MapTools.instance.getMapes(inHomeNearPosition).worldPosition, ai.position.value));
                ai.ReplaceAIGoHomePoint(MapTools.instance.getMapes(inHomeNearPosition));
                ai.ReplaceAIAction(AIActionType.attackAiSign);
                targetPosition = getAISignTarget(inHomeNearPosition, ai.playerLocation.value);
                ai.ReplaceAITarget(targetPosition);
            }
            else if (nearPosition != Vector2.zero)
            {
                // Same setup for the nearest plain sign when no sign inside the AI's own area was
                // found.
                ai.ReplaceNextDirection(MapTools.instance.getDirectionNormalized(
                    MapTools.instance.getMapes(nearPosition).worldPosition, ai.position.value));
                ai.ReplaceAIGoHomePoint(MapTools.instance.getMapes(nearPosition));
                ai.ReplaceAIAction(AIActionType.attackAiSign);
                targetPosition = getAISignTarget(nearPosition, ai.playerLocation.value);
                ai.ReplaceAITarget(targetPosition);
            }
        }

        // Runs both for a target chosen just now and for one carried over from earlier thinks.
        if (ai.aIAction.value == AIActionType.attackAiSign)
        {
            // Re-aim only when the heading to the stored tile no longer matches NextDirection, so
            // the component is not replaced on every think.
            if (MapTools.instance.getDirectionNormalized(ai.aIGoHomePoint.value.worldPosition, ai.position.value) !=
                ai.nextDirection.nextDirc) // 下一个点不一样
            {
                ai.ReplaceNextDirection(
                    MapTools.instance.getDirectionNormalized(ai.aIGoHomePoint.value.worldPosition, ai.position.value));
            }

            // 到达了目的地
            if (Mathf.Abs(ai.aITarget.value.x - ai.playerLocation.value.x) <= 1 &&
                Mathf.Abs(ai.aITarget.value.y - ai.playerLocation.value.y) <= 1)
            {
                // Reached when the AI is within one tile of AITarget on both map axes, e.g. target
                // (12,9) and location (11,10). The target is cleared and goHome sets moveBack,
                // which stops the scan above from running on later thinks.
                ai.aITarget.value = Vector2.zero;
                goHome(ai);
            }
        }
    }

    /// <summary>
    /// 根据范围还有触角的方向去获取目标点,
    /// </summary>
    /// <param name="target"></param>
    /// <param name="aiSignTarget"></param>
    /// <returns></returns>
    private Vector2 getAISignTarget(Vector2 target, Vector2 aiSignTarget)
    {
        // Step one tile past target, away from the second argument, separately on each axis; an
        // axis with no difference stays put. Example: target (5,5) from (3,7) gives a difference
        // of (2,-2) and returns (6,4). The caller passes the AI's own location as the second
        // argument.
        Vector2 v = target;
        Vector2 result = target - aiSignTarget;
        if (result.x > 0)
        {
            v.x++;
        }
        else if (result.x < 0)
        {
            v.x--;
        }

        if (result.y > 0)
        {
            v.y++;
        }
        else if (result.y < 0)
        {
            v.y--;
        }

        return v;
    }

    /// <summary>
    /// ai攻击玩家的信号操作
    /// </summary>
    /// <param name="ai"></param>
    private void attackSign(GameEntity ai)
    {
        // 检测信号的目标
        if (ai.aIAction.value == AIActionType.inHome)
        {
            // Only an AI in inHome looks for a new target. It chases the local player when that
            // player is alive, holds at least signCount signs, and is within signAttackDistance
            // hexagon lengths in world distance.
            foreach (GameEntity item in players.GetEntities())
            {
                // 仅攻击玩家的逻辑
                if (item.iD.id == MyinfoData.ID && item.signCount.value >= ai.aINewConfig.signCount &&
                    MapTools.instance.getDistance(item.position.value, ai.position.value) <=
                    ai.aINewConfig.signAttackDistance * MapSetting.hexagonLength
                    && !item.noHealth.noHealth)
                {
                    ai.ReplaceNextDirection(
                        MapTools.instance.getDirectionNormalized(item.position.value, ai.position.value));
                    // The destination is the player's tile at the moment of detection and is not
                    // refreshed during the chase, so the AI heads for where the player was.
                    ai.ReplaceAIGoHomePoint(MapTools.instance.getMapes(item.playerLocation.value));
                    ai.ReplaceAIAction(AIActionType.attackSign);
                }
            }
        }
        
        // 正在攻击信号的情况如果位置更改
        if (ai.aIAction.value == AIActionType.attackSign &&
            MapTools.instance.getDirectionNormalized(ai.aIGoHomePoint.value.worldPosition, ai.position.value) !=
            ai.nextDirection.nextDirc) // 下一个点不一样
        {

            // Checked only when the heading to the stored tile has changed. Within one hexagon
            // length of that tile the chase ends with a retreat; otherwise the AI turns to face it
            // again.
            if (MapTools.instance.getDistance(ai.aIGoHomePoint.value.worldPosition, ai.position.value) <=
                MapSetting.hexagonLength)
            {
                goHome(ai);
            }
            else
            {
                ai.ReplaceNextDirection(
                    MapTools.instance.getDirectionNormalized(ai.aIGoHomePoint.value.worldPosition, ai.position.value));
            }
        }
    }

    /// <summary>
    /// ai攻击玩家的地盘操作
    /// </summary>
    /// <param name="ai"></param>
    private void attackCapture(GameEntity ai)
    {
        // 检测信号的目标
        if (ai.aIAction.value == AIActionType.inHome)
        {
            // Scan a square around the AI whose half-width is captureDistance times hexagonLength,
            // truncated. Example: captureDistance 2 and hexagonLength 1.5 give three tiles each
            // way, a 7 by 7 block.
            for (int i = (int) (ai.playerLocation.value.x - ai.aINewConfig.captureDistance * MapSetting.hexagonLength);
                i <= (int) (ai.playerLocation.value.x + ai.aINewConfig.captureDistance * MapSetting.hexagonLength);
                i++)
            {
                for (int j = (int) (ai.playerLocation.value.y -
                                    ai.aINewConfig.captureDistance * MapSetting.hexagonLength);
                    j <= (int) (ai.playerLocation.value.y +
                                ai.aINewConfig.captureDistance * MapSetting.hexagonLength);
                    j++)
                {
                    map = MapTools.instance.getMapes(i, j);
                    if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
                    {
                        // Any tile captured by the local player qualifies. There is no break, so
                        // each match replaces the components again and the last match in scan
                        // order is kept: highest column, then highest row.
                        if (map.captureID == MyinfoData.ID)
                        {
                            ai.ReplaceNextDirection(
                                MapTools.instance.getDirectionNormalized(map.worldPosition, ai.position.value));
                            ai.ReplaceAIGoHomePoint(map);
                            ai.ReplaceAIAction(AIActionType.attackCapture);
                        }
                    }
                }
            }
        }


        // 正在攻击地盘的情况如果位置更改
        if (ai.aIAction.value == AIActionType.attackCapture &&
            MapTools.instance.getDirectionNormalized(ai.aIGoHomePoint.value.worldPosition, ai.position.value) !=
            ai.nextDirection.nextDirc)
        {
            // Same rule as attackSign: retreat once within one hexagon length of the target tile,
            // otherwise re-aim.
            if (MapTools.instance.getDistance(ai.aIGoHomePoint.value.worldPosition, ai.position.value) <=
                MapSetting.hexagonLength)
            {
                goHome(ai);
            }
            else
            {
                ai.ReplaceNextDirection(
                    MapTools.instance.getDirectionNormalized(ai.aIGoHomePoint.value.worldPosition, ai.position.value));
            }
        }
    }

    /// <summary>
    /// ai自己移动的操作
    /// </summary>
    /// <param name="ai"></param>
    private void moveBySelf(GameEntity ai)
    {
        // Reset on every call, because the field outlives this method.
        hasPlayer = false;
        // Every path through this branch ends in moveForward, so a living AI never stays inHome
        // past this step.
        if (ai.aIAction.value == AIActionType.inHome)
        {
            // With gotoPlayer set, seek the local player; with it unset, wander in a random
            // direction.
            if (ai.aINewConfig.gotoPlayer)
            {
                foreach (GameEntity item in players.GetEntities())
                {
                    if (item.iD.id == MyinfoData.ID)
                    {
                        hasPlayer = true;
                        // Head for the player only while the AI's size is at most the player's
                        // holdSize divided by maxCount; otherwise wander. Example: holdSize 300
                        // and maxCount 100 allow sizes up to 3.
                        if (ai.aINewConfig.size <= item.holdSize.size / MapSetting.maxCount)
                        {
                            // A player at home is approached at their current tile; a player who
                            // is out is approached at their start tile.
                            if (item.playerInHome.value)
                            {
                                if (item.hasPlayerLocation)
                                {
                                    map = MapTools.instance.getMapes(item.playerLocation.value);
                                }
                                else
                                {
                                    // 如果特殊情况下，玩家人在家，但是有拿不到playerlocation，切换到自动寻找玩家
                                    hasPlayer = false;
                                    // Leaving the loop with hasPlayer false sends the AI into the
                                    // random wander below.
                                    break;
                                }
                            }
                            else
                            {
                                map = MapTools.instance.getMapes(item.playerStartEnd.startMapPosition);
                            }

                            ai.ReplaceNextDirection(
                                MapTools.instance.getDirectionNormalized(map.worldPosition, ai.position.value));
                            ai.ReplaceAIGoHomePoint(map);
                            ai.ReplaceAIAction(AIActionType.moveForward);
                        }
                        else
                        {
                            ai.ReplaceNextDirection(MapTools.instance.getRandomDirection());
                            ai.ReplaceAIAction(AIActionType.moveForward);
                        }
                    }
                }

                // 如果特殊情况下玩家的数据没有加载，ai随机移动
                if (!hasPlayer)
                {
                    // Also reached after the break above, and when no entity has the local
                    // player's id.
                    ai.ReplaceNextDirection(MapTools.instance.getRandomDirection());
                    ai.ReplaceAIAction(AIActionType.moveForward);
                }
            }
            else
            {
                ai.ReplaceNextDirection(MapTools.instance.getRandomDirection());
                ai.ReplaceAIAction(AIActionType.moveForward);
            }
        }
    }

    /// <summary>
    /// ai返回的操作
    /// </summary>
    /// <param name="ai"></param>
    private void moveBack(GameEntity ai)
    {
        // 每次移动的时候检测有没有触碰到建筑或者超出行动范围，没有就随机一个方向行动
        if (ai.aIAction.value == AIActionType.moveForward)
        {
            // The rotation sense is picked once, when AIAngleType holds neither move value, and is
            // then kept. Random.Range with int bounds excludes 1000, so 0..999 modulo 2 gives an
            // even split.
            if (ai.aIAngleType.value != AIRandomAngleType.moveAngle_AntiClockwise &&
                ai.aIAngleType.value != AIRandomAngleType.moveAngle_Clockwise)
            {
                int isClock = UnityEngine.Random.Range(0, 1000) % 2;
                if (isClock == 0)
                {
                    ai.ReplaceAIAngleType(AIRandomAngleType.moveAngle_Clockwise);
                }
                else
                {
                    ai.ReplaceAIAngleType(AIRandomAngleType.moveAngle_AntiClockwise);
                }
            }

            if (ai.aIAngleType.value == AIRandomAngleType.moveAngle_Clockwise)
            {
                // Take a random heading within 30 degrees of the current facing.
                nextDirection =
                    MapTools.instance.getRandomDirectionInAngle(ai.direction.dirc, 30f, true);
                // Without a Direction component no heading is written and the method returns,
                // skipping the return-home checks for this think. Otherwise NextDirection is
                // replaced or added, depending on whether it exists yet.
                if (ai.hasNextDirection)
                {
                    if (!ai.hasDirection)
                    {
                        return;
                    }

                    ai.ReplaceNextDirection(nextDirection);
                }
                else
                {
                    if (!ai.hasDirection)
                    {
                        return;
                    }

                    ai.AddNextDirection(nextDirection);
                }
            }
            else if (ai.aIAngleType.value == AIRandomAngleType.moveAngle_AntiClockwise)
            {
                nextDirection =
                    MapTools.instance.getRandomDirectionInAngle(ai.direction.dirc, 30f, true);
                if (ai.hasNextDirection)
                {
                    if (!ai.hasDirection)
                    {
                        return;
                    }

                    ai.ReplaceNextDirection(nextDirection);
                }
                else
                {
                    if (!ai.hasDirection)
                    {
                        return;
                    }

                    ai.AddNextDirection(nextDirection);
                }
            }

            // 如果玩家在家，成功等待回城
            if (ai.playerInHome.value)
            {
                return;
            }

            // 如果触角的信号达到设定值，回城
            if (ai.signCount.value >= ai.aINewConfig.moveMinDistance)
            {
                // The sign count is compared against the moveMinDistance setting.
                goHome(ai);
            }
        }
        // 攻击地盘过程中的时候走的路线
        else if (ai.aIAction.value == AIActionType.attackCapture)
        {
            // 玩家在家，回城
            if (ai.playerInHome.value)
            {
                return;
            }

            // 玩家在家或者玩家的触角到达了他触角的范围
            foreach (GameEntity item in players.GetEntities())
            {
                // Retreat when the local player is alive and within captureEscapeDistance in world
                // units; unlike the other limits here, this one is not scaled by hexagonLength.
                if (item.iD.id == MyinfoData.ID &&
                    MapTools.instance.getDistance(ai.position.value, item.position.value) <=
                    ai.aINewConfig.captureEscapeDistance && !item.noHealth.noHealth)
                {
                    goHome(ai);
                }
            }
            
            // 攻击过程中的行动距离到达了
            if (MapTools.instance.getDistance(ai.position.value,
                    MapTools.instance.getMapes(ai.playerStartEnd.startMapPosition).worldPosition) >=
                ai.aINewConfig.captureMoveBack * MapSetting.hexagonLength)
            {
                goHome(ai);
            }
        }
        // 攻击信号过程中的时候走的路线
        else if (ai.aIAction.value == AIActionType.attackSign)
        {
            // 玩家在家，回城
            if (ai.playerInHome.value)
            {
                return;
            }

            // 玩家在家或者玩家的触角到达了他触角的范围
            foreach (GameEntity item in players.GetEntities())
            {
                // Retreat as soon as the local player is at home.
                if (item.iD.id == MyinfoData.ID && item.playerInHome.value)
                {
                    goHome(ai);
                }
            }

            // 攻击过程中的行动距离到达了
            if (MapTools.instance.getDistance(ai.position.value,
                    MapTools.instance.getMapes(ai.playerStartEnd.startMapPosition).worldPosition) >=
                ai.aINewConfig.signMoveBack * MapSetting.hexagonLength)
            {
                goHome(ai);
            }
        }
        // 回城过程可能发生的位置状态切换
        else if (ai.aIAction.value == AIActionType.moveBack)
        {
            // Reread the destination tile from the map, because its owner can change during the
            // trip.
            map = MapTools.instance.getMapes(ai.aIGoHomePoint.value.mapPosition);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                // Still this AI's own captured tile: keep steering to it, re-aiming only when the
                // heading has changed.
                if (map.captureID == ai.iD.id)
                {
                    if (MapTools.instance.getDirectionNormalized(ai.aIGoHomePoint.value.worldPosition,
                            ai.position.value) != ai.nextDirection.nextDirc) // 下一个点不一样
                    {
                        ai.ReplaceNextDirection(MapTools.instance.getDirectionNormalized(
                            ai.aIGoHomePoint.value.worldPosition, ai.position.value));
                    }
                }
                else
                {
                    // The tile is now captured by someone else: choose a new home tile.
                    goHome(ai);
                }
            }
            else
            {
                // The tile is no longer a capture or mixed tile: likewise choose a new one.
                goHome(ai);
            }
        }
    }

    /// <summary>
    /// ai的回城操作
    /// </summary>
    /// <param name="ai"></param>
    private void goHome(GameEntity ai)
    {
        // 有家，回到离自己最近的点，
        Vector2 targetPosition = getNearPoint(ai.iD.id, ai.position.value, ai.playerLocation.value,
            ai.captureBoundary.minX, ai.captureBoundary.maxX, ai.captureBoundary.minY, ai.captureBoundary.maxY, false,
            ai);
        // The nearest owned capture tile that getNearPoint found within the AI's capture boundary
        // (sign false) becomes the destination. The AI faces its world position and stores it as
        // AIGoHomePoint. The local targetPosition shadows the field of the same name.
        map = MapTools.instance.getMapes(targetPosition);
        ai.ReplaceNextDirection(MapTools.instance.getDirectionNormalized(map.worldPosition, ai.position.value));
        ai.ReplaceAIGoHomePoint(map);
        // Assigned in place rather than through ReplaceAIAction, so Entitas raises no replaced
        // event for this change; later steps and thinks still read the new state.
        ai.aIAction.value = AIActionType.moveBack;
    }

    /// <summary>
    /// 计算回去的目标点
    /// </summary>
    /// <returns></returns>
    private Vector2 getNearPoint(int id, Vector3 position, Vector2 mapPosition, 
        Vector2 minX, Vector2 maxX, 
        Vector2 minY, Vector2 maxY, bool sign, GameEntity ai)
    {
        // Pick which of the four boundary points is nearest the AI's map location, checked in the
        // order minX, minY, maxX, maxY; strict > keeps the earlier point on a tie. The winner
        // decides the scan order below.
        int minType = 0; // 最小值的类型
        float min = 0;
        min = MapTools.instance.getDistance(mapPosition, minX);
        minType = 1;
        if (min > MapTools.instance.getDistance(mapPosition, minY))
        {
            minType = 2;
            min = MapTools.instance.getDistance(mapPosition, minY);
        }

        if (min > MapTools.instance.getDistance(mapPosition, maxX))
        {
            minType = 3;
            min = MapTools.instance.getDistance(mapPosition, maxX);
        }

        if (min > MapTools.instance.getDistance(mapPosition, maxY))
        {
            minType = 4;
            min = MapTools.instance.getDistance(mapPosition, maxY);
        }

        // Sentinel (1000, 0) meaning no owned tile was found; it is checked after the scan.
        Vector2 returnPosition = Vector2.right * 1000;
        // min seeds the search: a tile is taken only if its world distance to the AI is no greater
        // than the running min, although the seed itself is a map-coordinate distance.
        switch (minType)
        {
            // 从 minX 到 maxX 轮询
            case 1:
                // Columns run from minX.x up to maxX.x, rows from minY.y up to maxY.y, both
                // truncated. Because >= lets a later tile replace an equally near one, the scan
                // direction chosen above decides which edge wins ties.
                for (int i = (int) minX.x; i <= (int) maxX.x; i++)
                {
                    for (int j = (int) minY.y; j <= (int) maxY.y; j++)
                    {
                        map = MapTools.instance.getMapes(i, j);
                        // goHome, the only caller shown, passes false, so only the capture branch
                        // runs; true would search this AI's sign and mixed tiles instead.
                        if (sign)
                        {
                            if ((map.mapType == MapType.signPoint || map.mapType == MapType.mixedPoint) && map.signID == id) 
                            {
                                // 如果和以前的距离一样，取最后一个点方便后面移动
                                if (min >= MapTools.instance.getDistance(position,map.worldPosition))
                                {
                                    min = MapTools.instance.getDistance(position, map.worldPosition);
                                    returnPosition = map.mapPosition;
                                }
                            }
                        }
                        else
                        {
                            if ((map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint) &&
                                map.captureID == id) // 如果是自己的点，判断最近距离是否是这个点
                            {
                                if (min >= MapTools.instance.getDistance(position, map.worldPosition))
                                {
                                    min = MapTools.instance.getDistance(position, map.worldPosition);
                                    returnPosition = map.mapPosition;
                                }
                            }
                        }
                    }
                }

                break;
            // 从 minY 到 maxY 轮询
            case 2:
                // Rows form the outer loop here, so i is the row and getMapes takes (j, i).
                for (int i = (int) minY.y; i <= (int) maxY.y; i++)
                {
                    for (int j = (int) minX.x; j <= (int) maxX.x; j++)
                    {
                        map = MapTools.instance.getMapes(j, i);
                        if (sign)
                        {
                            if ((map.mapType == MapType.signPoint || map.mapType == MapType.mixedPoint) &&
                                map.signID == id) // 如果是自己的点，判断最近距离是否是这个点
                            {
                                if (min >= MapTools.instance.getDistance(position, map.worldPosition))
                                {
                                    min = MapTools.instance.getDistance(position, map.worldPosition);
                                    returnPosition = map.mapPosition;
                                }
                            }
                        }
                        else
                        {
                            if ((map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint) &&
                                map.captureID == id) // 如果是自己的点，判断最近距离是否是这个点
                            {
                                if (min >= MapTools.instance.getDistance(position, map.worldPosition))
                                {
                                    min = MapTools.instance.getDistance(position, map.worldPosition);
                                    returnPosition = map.mapPosition;
                                }
                            }
                        }
                    }
                }

                break;
            // 从 maxX 到 minX 轮询
            case 3:
                // Columns are scanned from maxX.x down to minX.x.
                for (int i = (int) maxX.x; i >= (int) minX.x; i--)
                {
                    for (int j = (int) minY.y; j <= (int) maxY.y; j++)
                    {
                        map = MapTools.instance.getMapes(i, j);
                        if (sign)
                        {
                            if ((map.mapType == MapType.signPoint || map.mapType == MapType.mixedPoint) &&
                                map.signID == id) // 如果是自己的点，判断最近距离是否是这个点
                            {
                                if (min >= MapTools.instance.getDistance(position, map.worldPosition))
                                {
                                    min = MapTools.instance.getDistance(position, map.worldPosition);
                                    returnPosition = map.mapPosition;
                                }
                            }
                        }
                        else
                        {
                            if ((map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint) &&
                                map.captureID == id) // 如果是自己的点，判断最近距离是否是这个点
                            {
                                if (min >= MapTools.instance.getDistance(position, map.worldPosition))
                                {
                                    min = MapTools.instance.getDistance(position, map.worldPosition);
                                    returnPosition = map.mapPosition;
                                }
                            }
                        }
                    }
                }

                break;
            // 从 maxY 到 minY 轮询
            case 4:
                // Rows are scanned from maxY.y down; as in case 2, getMapes takes (j, i).
                for (int i = (int) maxY.y; i >= (int) minY.y; i--)
                {
                    for (int j = (int) minX.x; j <= (int) maxX.x; j++)
                    {
                        map = MapTools.instance.getMapes(j, i);
                        if (sign)
                        {
                            if ((map.mapType == MapType.signPoint || map.mapType == MapType.mixedPoint) &&
                                map.signID == id) // 如果是自己的点，判断最近距离是否是这个点
                            {
                                if (min >= MapTools.instance.getDistance(position, map.worldPosition))
                                {
                                    min = MapTools.instance.getDistance(position, map.worldPosition);
                                    returnPosition = map.mapPosition;
                                }
                            }
                        }
                        else
                        {
                            if ((map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint) &&
                                map.captureID == id) // 如果是自己的点，判断最近距离是否是这个点
                            {
                                if (min >= MapTools.instance.getDistance(position, map.worldPosition))
                                {
                                    min = MapTools.instance.getDistance(position, map.worldPosition);
                                    returnPosition = map.mapPosition;
                                }
                            }
                        }
                    }
                }

                break;
        }

        // 特殊情况，防止他刷出来的时候周围不是自己的点，则返回起始位置
        if (returnPosition == Vector2.right * 1000)
        {
            // No owned tile lay in the boundary box, for example right after spawning: fall back
            // to a neighbour of the start tile.
            returnPosition = getStartPosition(ai.playerStartEnd.startMapPosition, ai);
        }

        return returnPosition;
    }
    
    
    private Vector2 getStartPosition(Vector2 point, GameEntity item)
    {
        // Probe the six hex neighbours of the start tile and return the first one captured by this
        // AI. Above and below come first, then four side tiles whose rows depend on column parity:
        // odd columns use rows y and y+1, even columns use y and y-1.
        x = (int) point.x;
        y = (int) point.y;
        map = MapTools.instance.getMapes(x, y + 1);
        //判断是否为自己的占点或占信号点
        if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
        {
            if (map.captureID == item.iD.id)
            {
                return map.mapPosition;
            }
        }

        map = MapTools.instance.getMapes(x, y - 1);
        if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
        {
            if (map.captureID == item.iD.id)
            {
                return map.mapPosition;
            }
        }

        // In C#, a negative x gives x % 2 == -1, so negative columns take the even-column offsets.
        if (x % 2 == 1)
        {
            map = MapTools.instance.getMapes(x + 1, y + 1);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                if (map.captureID == item.iD.id)
                {
                    return map.mapPosition;
                }
            }

            map = MapTools.instance.getMapes(x - 1, y + 1);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                if (map.captureID == item.iD.id)
                {
                    return map.mapPosition;
                }
            }

            map = MapTools.instance.getMapes(x + 1, y);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                if (map.captureID == item.iD.id)
                {
                    return map.mapPosition;
                }
            }

            map = MapTools.instance.getMapes(x - 1, y);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                if (map.captureID == item.iD.id)
                {
                    return map.mapPosition;
                }
            }
        }
        else
        {
            map = MapTools.instance.getMapes(x + 1, y);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                if (map.captureID == item.iD.id)
                {
                    return map.mapPosition;
                }
            }

            map = MapTools.instance.getMapes(x - 1, y);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                if (map.captureID == item.iD.id)
                {
                    return map.mapPosition;
                }
            }

            map = MapTools.instance.getMapes(x + 1, y - 1);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                if (map.captureID == item.iD.id)
                {
                    return map.mapPosition;
                }
            }

            map = MapTools.instance.getMapes(x - 1, y - 1);
            if (map.mapType == MapType.capturePoint || map.mapType == MapType.mixedPoint)
            {
                if (map.captureID == item.iD.id)
                {
                    return map.mapPosition;
                }
            }
        }

        // No owned neighbour: return the start point itself, not truncated.
        return point;
    }
}
