/*
 * Holds one player's leaderboard entry: the entity, its id and name, sprite ids and size
 * percentage, which ChartCtrl updates and sorts by as the game runs.
 */
using System;

[Serializable]
public class PlayersChartInfo
{
    public GameEntity entity;
    public int id;
    public string name;
    public int headID;
    public int bodyID;
    public float sizePercent;
    public float length;
    public float targetLength;
    public bool updateTag;

    public PlayersChartInfo(GameEntity entity, int id, string name, int headID, int bodyID, float sizePercent)
    {
        this.entity = entity;
        this.id = id;
        this.name = name;
        this.headID = headID;
        this.bodyID = bodyID;
        this.sizePercent = sizePercent;
    }
}
