/// <summary>
/// Easy Save 2 types for mission save data. MissionOrder stores its Order string. MissionStatuDic
/// stores a dictionary from string keys to MissionStatuInfo. MissionStatuInfo stores its mission
/// name, a list of bool statuses and the current mission index. Each parameterless Read creates a
/// new object and passes it to the two-argument Read, which fills the fields in the order Write
/// emitted them.
/// </summary>
public class ES2UserType_MissionOrder : ES2Type
{
    public ES2UserType_MissionOrder() : base(typeof(MissionOrder)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        MissionOrder data = (MissionOrder)obj;
        writer.Write(data.Order);
    }

    public override object Read(ES2Reader reader)
    {
        MissionOrder data = new MissionOrder();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        MissionOrder data = (MissionOrder)c;
        data.Order = reader.Read<string>();
    }
}


public class ES2UserType_MissionStatuDic : ES2Type
{
    public ES2UserType_MissionStatuDic() : base(typeof(MissionStatuDic)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        MissionStatuDic data = (MissionStatuDic)obj;
        writer.Write(data.missionStatuDic);
    }

    public override object Read(ES2Reader reader)
    {
        MissionStatuDic data = new MissionStatuDic();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        MissionStatuDic data = (MissionStatuDic)c;
        // The dictionary values are MissionStatuInfo, so this depends on the MissionStatuInfo type
        // below to read each entry.
        data.missionStatuDic = reader.ReadDictionary<string, MissionStatuInfo>();
    }
}


public class ES2UserType_MissionStatuInfo : ES2Type
{
    public ES2UserType_MissionStatuInfo() : base(typeof(MissionStatuInfo)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        MissionStatuInfo data = (MissionStatuInfo)obj;
        writer.Write(data.mission);
        writer.Write(data.statuList);
        writer.Write(data.currentMission);
    }

    public override object Read(ES2Reader reader)
    {
        MissionStatuInfo data = new MissionStatuInfo();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        MissionStatuInfo data = (MissionStatuInfo)c;
        data.mission = reader.Read<string>();
        // The status list comes between the mission name and the index, matching Write; swapping
        // them would misread the stream.
        data.statuList = reader.ReadList<bool>();
        data.currentMission = reader.Read<int>();
    }
}
