/*
 * Easy Save 2 type for GlobalPersistanceData. It saves the endless-mode live time and start flag,
 * then the inherited useGUILayout, enabled and hideFlags fields, and reads them back in the same
 * order. The parameterless Read gets an instance through GetOrCreate and then fills it.
 */
using UnityEngine;

public class ES2UserType_GlobalPersistanceData : ES2Type
{
    public ES2UserType_GlobalPersistanceData() : base(typeof(GlobalPersistanceData)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        GlobalPersistanceData data = (GlobalPersistanceData)obj;
        writer.Write(data.EndlessLiveTime);
        writer.Write(data.IsEndlessTimeStart);

        // Base properties.
        writer.Write(data.useGUILayout);
        writer.Write(data.enabled);
        writer.Write(data.hideFlags);
    }

    public override object Read(ES2Reader reader)
    {
        GlobalPersistanceData data = GetOrCreate<GlobalPersistanceData>();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        GlobalPersistanceData data = (GlobalPersistanceData)c;
        // The two endless-mode fields come first, matching Write, ahead of the base properties.
        data.EndlessLiveTime = reader.Read<int>();
        data.IsEndlessTimeStart = reader.Read<bool>();

        // Base properties.
        data.useGUILayout = reader.Read<bool>();
        data.enabled = reader.Read<bool>();
        data.hideFlags = reader.Read<HideFlags>();
    }
}
