/*
 * Easy Save 2 type that saves and loads a CameraCtrl through its inherited fields only:
 * useGUILayout, enabled and hideFlags.
 */
using UnityEngine;

public class ES2UserType_CameraCtrl : ES2Type
{
    public ES2UserType_CameraCtrl() : base(typeof(CameraCtrl)){ }

    public override void Write(object obj, ES2Writer writer)
    {
        CameraCtrl data =  (CameraCtrl)obj;

        // Base properties.
        writer.Write(data.useGUILayout);
        writer.Write(data.enabled);
        writer.Write(data.hideFlags);
    }

    public override object Read(ES2Reader reader)
    {
        CameraCtrl data = GetOrCreate<CameraCtrl>();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        CameraCtrl data = (CameraCtrl)c;

        // Base properties.
        data.useGUILayout = reader.Read<bool>();
        // Reads must follow the exact order of Write, since the values carry no names.
        data.enabled = reader.Read<bool>();
        data.hideFlags = reader.Read<HideFlags>();
    }
}
