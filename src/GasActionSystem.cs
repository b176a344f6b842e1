/*
 * Runs the shrinking gas for Battlegrounds mode, one frame at a time. Each frame it visits every
 * gas entity and ends the game once a single player remains. It then runs GasCtrl, which
 * alternates a static phase and a move phase. Their lengths come from per-stage configuration in
 * seconds, multiplied by FPSCtrl.FPS. While the gas moves, its length shrinks by a fixed step per
 * frame, and at rounded lengths divisible by three the map is recalculated and the affected
 * players are killed or lose sign count. The phase counters live on the system rather than on each
 * entity, so all gas entities share them.
 */
using Entitas;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UniRx;

public class GasActionSystem : IExecuteSystem
{
    IGroup<GameEntity> gasEntity;
    IGroup<GameEntity> Players;
    /// <summary>
    /// Frames left in the current static phase; once it reaches zero, the move phase runs.
    /// </summary>
    int cuiStaticFps;
    /// <summary>
    /// Frames left in the current move phase, counted down by GasCtrl.
    /// </summary>
    int curMoveFps;
    /// <summary>
    /// Reassigned as out parameters by each MapTools.setGasMapLength call, so the instances made in
    /// the constructor only serve until the first map update.
    /// </summary>
    List<int> deadID;
    Dictionary<int, int> gasMinus;
    /// <summary>
    /// Frames counted toward one second; each time it reaches FPS, the seconds value stored on the
    /// entity drops by one and the count restarts.
    /// </summary>
    int staticFrames;
    int moveFrames;
    /// <summary>
    /// When true, the next GasCtrl call loads the static or move length from configuration. Both
    /// flags start true and are set again on restart and after each stage.
    /// </summary>
    bool initStatic = true;
    bool initMove = true;
    /// <summary>
    /// Set from the game-model subscription; Execute does nothing unless the model is
    /// Battlegrounds.
    /// </summary>
    bool run;
    public GasActionSystem(Contexts ctx)
    {
        deadID = new List<int>();
        gasMinus = new Dictionary<int, int>();
        gasEntity = ctx.game.GetGroup(GameMatcher.Gas);
        Players = ctx.game.GetGroup(GameMatcher.Player);
        GlobalPersistanceData.Instance.CurrentGameModel.Subscribe(x =>
        {
            if (x == GameModel.Battlegrounds)
            {
                run = true;
            }
            else
            {
                run = false;
            }
        });
    }
    public void Execute()
    {
        if (run && GameCtrl.gameStatus && GameCtrl.instance.battleStatus && !GameCtrl.inReviving)
        {
            foreach (GameEntity gas in gasEntity.GetEntities())
            {
                if (!gas.gasWinState.winState && gas.isGas)
                {
                    // With one player left, game over is raised and the win state is set, so this
                    // entity is skipped from the next frame on. The rest of this frame still runs.
                    if (Players.count == 1)
                    {
                        GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoGameOverUI);
                        gas.ReplaceGasWinState(true);
                    }

                    // A restart request clears the shared counters and both init flags, so the
                    // next GasCtrl begins a fresh static phase for the current index.
                    if (gas.gasRestart.restart)
                    {
                        staticFrames = 0;
                        moveFrames = 0;
                        initStatic = true;
                        initMove = true;
                        gas.ReplaceGasRestart(false);
                    }

                    // Only indices listed in configuration "1" are processed. Each entry has
                    // "index" removed before parsing, so an entry of "index3" matches index 3.
                    bool getIndex = false;
                    for (int i = 0; i < MyinfoData.getGasCountConfigure("1").gasCountList.Count; i++)
                    {
                        if (int.Parse(MyinfoData.getGasCountConfigure("1").gasCountList[i].Replace("index", string.Empty)) == gas.gasIndex.Index)
                        {
                            getIndex = true;
                        }
                    }
                    // This return leaves Execute entirely, so any gas entities after this one are
                    // also skipped for this frame.
                    if (!getIndex)
                    {
                        return;
                    }

                    GasCtrl(gas, gas.gasIndex.Index);
                }

            }
        }
    }

    //毒气
    void GasCtrl(GameEntity gas, int index)
    {
        // The frame count is seconds times FPS, while the entity gets the plain seconds value. For
        // example, 10 seconds at 30 FPS gives 300 frames.
        if (initStatic)
        {
            //初始化静止时间
            cuiStaticFps = StaticTime(index);

            gas.ReplaceGasStaticTime(int.Parse(MyinfoData.getGasConfigure("index" + index.ToString()).staticTime));//静止时间

            gas.ReplaceGasState(false);

            initStatic = false;
        }


        if (cuiStaticFps == 0)
        {
            if (initMove)
            {
                //初始化移动时间
                curMoveFps = MoveTime(index);

                gas.ReplaceGasMoveTime(int.Parse(MyinfoData.getGasConfigure("index" + index.ToString()).moveTime));//移动时间

                gas.ReplaceGasState(true);

                initMove = false;
            }

            // When the move frames run out, the stage advances: a scale is drawn from the next
            // index's range and the init flags are set, so the next call starts that stage's
            // static phase. At index 5 this return repeats every frame, so the gas keeps its last
            // size.
            if (curMoveFps == 0)
            {
                if (index == 5)
                {
                    return;
                }
                RandomScale(index + 1, gas);
                gas.ReplaceGasIndex(index + 1);

                index += 1;

                initStatic = true;
                initMove = true;
            }
            else
            {
                curMoveFps -= 1;
                moveFrames++;

                if (moveFrames == FPSCtrl.FPS)
                {
                    gas.ReplaceGasMoveTime(gas.gasMoveTime.moveTimeComponent - 1);
                    moveFrames = 0;
                }

                // Shrinks the length by this stage's per-frame step, which Speed derives from the
                // current total length and scale.
                gas.ReplaceGasCurLength(gas.gasCurLength.gasCurLength -= Speed(index, CurTotalLength(index, gas), gas));

                // The map is recalculated only when the rounded length is a multiple of three,
                // such as 99 or 96. When a step is under one unit, the same rounded value triggers
                // on several consecutive frames.
                if ((int)Mathf.Round(gas.gasCurLength.gasCurLength) % 3 == 0)
                {
                    // Returns the IDs of players to kill and, per player ID, an amount to take
                    // from that player's sign count.
                    MapTools.instance.setGasMapLength((int)Mathf.Round(gas.gasCurLength.gasCurLength), out deadID, out gasMinus);
                    GasKill(deadID);
                    GasMinus(gasMinus);
                }
            }
        }
        else
        {
            // Counts down the static phase and, every FPS frames, lowers the seconds stored on the
            // entity by one.
            cuiStaticFps--;
            staticFrames++;

            if (staticFrames == FPSCtrl.FPS)
            {
                gas.ReplaceGasStaticTime(gas.gasStaticTime.staticTimeComponent - 1);
                staticFrames = 0;
            }
        }
    }

    /// <summary>
    /// Marks each listed player as having no health and records killer ID -1 with the cause "gas";
    /// players not listed are untouched.
    /// </summary>
    void GasKill(List<int> deadList)
    {
        foreach (GameEntity playerEntity in Players.GetEntities())
        {
            if (deadList.Contains(playerEntity.iD.id))
            {
                playerEntity.ReplaceNoHealth(true);
                playerEntity.ReplaceKillByWho(-1, "gas");
            }
        }
    }
    void GasMinus(Dictionary<int, int> _gasMinus)
    {

        foreach (GameEntity playerEntity in Players.GetEntities())
        {
            if (_gasMinus.ContainsKey(playerEntity.iD.id))
            {
                // Subtracts the mapped amount for this player's ID from its current sign count.
                playerEntity.ReplaceSignCount(playerEntity.signCount.value - _gasMinus[playerEntity.iD.id]);
            }
        }

    }
    //移动速度
    private float Speed(int index, float length, GameEntity gas)
    {
        float speed = 0;
        float moveTime = float.Parse(MyinfoData.getGasConfigure("index" + index.ToString()).moveTime, CultureInfo.InvariantCulture) * FPSCtrl.FPS;
        // Sets the step so the length falls from length to length times scale over the whole move
        // phase. For example, length 100, scale 0.8 and 10 seconds at 30 FPS give 20 / 300 ≈ 0.067
        // per frame.
        speed = (length - length * gas.gasScale.scaleComponent) / moveTime;
        return speed;
    }

    //移动时间
    private int MoveTime(int index)
    {
        // The move time is parsed as an integer here but as a float in Speed, so both read the
        // same configured seconds.
        return int.Parse(MyinfoData.getGasConfigure("index" + index.ToString()).moveTime) * (int)FPSCtrl.FPS;
    }

    //毒气当前总长度
    private float CurTotalLength(int index, GameEntity gas)
    {
        float total = gas.gasTotalLength.gasTotalLength;

        // Multiplies by the current scale once per stage index, so a total of 100 with scale 0.8
        // at index 2 gives 64.
        for (int i = 1; i <= index; i++)
        {
            total *= gas.gasScale.scaleComponent;
        }
        return total;
    }

    //静止时间
    private int StaticTime(int index)
    {
        return int.Parse(MyinfoData.getGasConfigure("index" + index.ToString()).staticTime) * (int)FPSCtrl.FPS;
    }

    void RandomScale(int index, GameEntity gas)
    {
        // Draws a uniform random scale between the index's configured minimum and maximum. Parsing
        // uses the invariant culture, so a dot is always the decimal separator.
        float scale_min = float.Parse(MyinfoData.getGasConfigure("index" + index.ToString()).scale_min, CultureInfo.InvariantCulture);
        float scale_max = float.Parse(MyinfoData.getGasConfigure("index" + index.ToString()).scale_max, CultureInfo.InvariantCulture);
        float r = Random.Range(scale_min, scale_max);
        gas.ReplaceGasScale(r);
    }
}
