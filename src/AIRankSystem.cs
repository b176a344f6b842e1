/*
 * Adjusts the AI difficulty rank when the human player runs out of health. The rank goes up one
 * step if the player reached the current rank's kill or size threshold, and down one step if the
 * player's size fell below its lower threshold. It is then clamped to the configured rows, stored
 * in GlobalPersistanceData, and a new best is saved to PlayerPrefs. Finally the rank's row sets
 * how many AIs use each of ten AI configurations, and those configurations are handed to the AI
 * entities in group order.
 */
using Entitas;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
public class AIRankSystem : ReactiveSystem<GameEntity>
{

    /// <summary>
    /// Holds every Player entity, human and AI alike; UpdateAiRank walks it and skips the non-AI
    /// ones.
    /// </summary>
    IGroup<GameEntity> playerEntites;
    private int playerBestRank;

    public AIRankSystem(Contexts ctx) : base(ctx.game)
    {
        playerEntites = ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player));
        // The best rank is cached from PlayerPrefs (default 0) and written back only when it is
        // beaten.
        playerBestRank = PlayerPrefs.GetInt("playerBestRank", 0);
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (!e.isAI)
            {
                int currentRank = GlobalPersistanceData.Instance.CurrentAIRank.Value;
                var upordown = MyinfoData.GetAISwitch(currentRank);
                // Either condition is enough to move up. For example, with upkillnum "5" a kill
                // count of 5 raises the rank whatever the size. The size is compared after
                // dividing it by 100.
                if (e.killCount.value >= int.Parse(upordown.upkillnum) || (e.holdSize.size / 100) >= int.Parse(upordown.upsize))//mass up
                {

                    currentRank += 1;
                    // The best rank is compared with the raised value before the clamp below.
                    if (currentRank > playerBestRank)
                    {
                        playerBestRank = currentRank;

                        PlayerPrefs.SetInt("playerBestRank", playerBestRank);
                        GA_Ctrl.GA_EVENT("playerBestRank", playerBestRank);
                    }

                }
                else if (e.holdSize.size / 100 < float.Parse(upordown.downsize, CultureInfo.InvariantCulture))//mass down
                {
                    currentRank -= 1;
                }
                else
                {
                    //unchange
                }
                // Keeps the rank between 0 and the last index of _AiCountConfigure. With 5 rows, 6
                // becomes 4 and -1 becomes 0.
                if (currentRank < 0)
                {
                    currentRank = 0;
                }
                if (currentRank > MyinfoData.gameData._AiCountConfigure.Length - 1)
                {
                    currentRank = MyinfoData.gameData._AiCountConfigure.Length - 1;
                }
                // This must come before UpdateAiRank, because that method reads the rank back from
                // GlobalPersistanceData and ignores its own parameter.
                GlobalPersistanceData.SetCurrentAIRank(currentRank);
                UpdateAiRank(currentRank);
            }
        }
    }

    void UpdateAiRank(int rank)
    {
        // Holds the AI counts for configurations AI_1 to AI_10, in that order.
        List<int> sumnum = new List<int>();
        List<AIConfigure1> _aIConfigures = new List<AIConfigure1>();
        //获取单行
        AiCountConfigure ai = MyinfoData.GetAiRankConfigure(GlobalPersistanceData.Instance.CurrentAIRank.Value);
        sumnum.Add(int.Parse(ai.AI_1));
        sumnum.Add(int.Parse(ai.AI_2));
        sumnum.Add(int.Parse(ai.AI_3));
        sumnum.Add(int.Parse(ai.AI_4));
        sumnum.Add(int.Parse(ai.AI_5));
        sumnum.Add(int.Parse(ai.AI_6));
        sumnum.Add(int.Parse(ai.AI_7));
        sumnum.Add(int.Parse(ai.AI_8));
        sumnum.Add(int.Parse(ai.AI_9));
        sumnum.Add(int.Parse(ai.AI_10));
        // Turns the counts into one flat list. Counts 2, 1, 0, … give [AI_1, AI_1, AI_2]; index i
        // maps to the name "AI_" + (i + 1).
        for (int i = 0; i < sumnum.Count; i++)
        {
            for (int m = 0; m < sumnum[i]; m++)
            {
                _aIConfigures.Add(MyinfoData.getAIConfigure1("AI_" + (i + 1)));//带入配置文件中
            }
        }


        var configIndex = 0;
        // The AI entities take configurations in the group's enumeration order. The list needs at
        // least as many entries as there are AI entities, or the indexing throws.
        foreach (var entity in playerEntites.GetEntities())
        {
            if (entity.isAI)
            {
                AIConfigure1 aiConfigure = _aIConfigures[configIndex];
                // waitTime is multiplied by FPSCtrl.FPS, and the same product fills both wait
                // arguments.
                entity.ReplaceAINewConfig(
                      float.Parse(aiConfigure.signCount, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.signAttackDistance, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.signMoveBack, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.captureDistance, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.captureEscapeDistance, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.captureMoveBack, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.moveMinDistance, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.moveMaxDistance, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.waitTime, CultureInfo.InvariantCulture) * FPSCtrl.FPS,
                      float.Parse(aiConfigure.waitTime, CultureInfo.InvariantCulture) * FPSCtrl.FPS,
                      bool.Parse(aiConfigure.gotoPlayer),
                      float.Parse(aiConfigure.size, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.aiSignDistance, CultureInfo.InvariantCulture),
                      float.Parse(aiConfigure.aiSignAngle, CultureInfo.InvariantCulture)
                      );
                configIndex++;
            }
        }





    }
    /// <summary>
    /// Only a non-AI entity whose noHealth flag is true is processed, so AI deaths never move the
    /// rank.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        //不判断entity.isPlayer
        return entity.noHealth.noHealth && !entity.isAI;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {


        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.NoHealth, GameMatcher.Player));

    }


}
