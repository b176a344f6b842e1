/*
 * Plain data holders for mission progress: a record with a mission string, a list of boolean
 * status flags and a current index, and a string-keyed dictionary of such records.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionStatuInfo
{
    public string mission;
    public List<bool> statuList;
    public int currentMission;

    /// <summary>
    /// Gives empty, non-null values, while the parameterized constructors keep the caller's
    /// references as they are, so null is possible and the collection is shared.
    /// </summary>
    public MissionStatuInfo()
    {
        mission = string.Empty;
        statuList = new List<bool>();
        currentMission = 0;
    }

    public MissionStatuInfo(string mission, List<bool> statuList, int currentMission)
    {
        this.mission = mission;
        this.statuList = statuList;
        this.currentMission = currentMission;
    }
}

public class MissionStatuDic
{
    public Dictionary<string, MissionStatuInfo> missionStatuDic;


    public MissionStatuDic()
    {
        missionStatuDic = new Dictionary<string, MissionStatuInfo>();
    }

    public MissionStatuDic(Dictionary<string, MissionStatuInfo> missionStatuDic)
    {
        this.missionStatuDic = missionStatuDic;
    }
}
