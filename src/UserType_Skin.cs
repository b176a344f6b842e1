/// <summary>
/// Easy Save 2 types for three skin kinds: path, area and head. Each stores the same five fields in
/// the same order: int id, PriceType, float price, owned flag and SkinQuality. Each parameterless
/// Read creates a new object and fills it through the two-argument Read. A change to the field
/// order in Write has to be mirrored in Read, or saved data is misread.
/// </summary>
public class ES2UserType_PathSkin : ES2Type
{
    public ES2UserType_PathSkin() : base(typeof(PathSkin)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        PathSkin data = (PathSkin)obj;
        writer.Write(data.id);
        writer.Write(data.priceType);
        writer.Write(data.priceValue);
        writer.Write(data.owned);
        writer.Write(data.skinQuality);
    }

    public override object Read(ES2Reader reader)
    {
        PathSkin data = new PathSkin();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        PathSkin data = (PathSkin)c;
        // The reads follow Write exactly: id, price type, price value, owned, quality.
        data.id = reader.Read<int>();
        data.priceType = reader.Read <PriceType>();
        data.priceValue = reader.Read<float>();
        data.owned = reader.Read <bool>();
        // The quality is read last because Write emits it last.
        data.skinQuality = reader.Read <SkinQuality>();
    }
}


public class ES2UserType_AreaSkin : ES2Type
{
    /// <summary>
    /// Area skins use the same five-field layout as path skins.
    /// </summary>
    public ES2UserType_AreaSkin() : base(typeof(AreaSkin)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        AreaSkin data = (AreaSkin)obj;
        writer.Write(data.id);
        writer.Write(data.priceType);
        writer.Write(data.priceValue);
        writer.Write(data.owned);
        writer.Write(data.skinQuality);
    }

    public override object Read(ES2Reader reader)
    {
        AreaSkin data = new AreaSkin();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        AreaSkin data = (AreaSkin)c;
        // The field order here matches this type's Write.
        data.id = reader.Read<int>();
        data.priceType = reader.Read<PriceType>();
        data.priceValue = reader.Read<float>();
        data.owned = reader.Read<bool>();
        data.skinQuality = reader.Read<SkinQuality>();
    }
}


public class ES2UserType_HeadSkin : ES2Type
{
    /// <summary>
    /// Head skins also use the five-field layout, so a change to one skin type's fields is usually
    /// needed in all three.
    /// </summary>
    public ES2UserType_HeadSkin() : base(typeof(HeadSkin)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        HeadSkin data = (HeadSkin)obj;
        writer.Write(data.id);
        writer.Write(data.priceType);
        writer.Write(data.priceValue);
        writer.Write(data.owned);
        writer.Write(data.skinQuality);
    }

    public override object Read(ES2Reader reader)
    {
        HeadSkin data = new HeadSkin();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        HeadSkin data = (HeadSkin)c;
        // The reads follow this type's Write order, starting with the int id.
        data.id = reader.Read<int>();
        data.priceType = reader.Read<PriceType>();
        data.priceValue = reader.Read<float>();
        data.owned = reader.Read<bool>();
        data.skinQuality = reader.Read<SkinQuality>();
    }
}
