/*
 * Easy Save 2 type for SignAward that stores its date, award type, award amount and receive status
 * in a fixed order.
 */
using System;

public class ES2UserType_SignAward : ES2Type
{
    public ES2UserType_SignAward() : base(typeof(SignAward)) { }

    public override void Write(object obj, ES2Writer writer)
    {
        SignAward data = (SignAward)obj;
        writer.Write(data.datetime);
        writer.Write(data.awardType);
        writer.Write(data.awardNum);
        writer.Write(data.recieveStatu);
    }

    public override object Read(ES2Reader reader)
    {
        // SignAward is built with new, unlike the component types that use GetOrCreate.
        SignAward data = new SignAward();
        Read(reader, data);
        return data;
    }

    public override void Read(ES2Reader reader, object c)
    {
        SignAward data = (SignAward)c;
        // Each field is read in the order Write emitted it.
        data.datetime = reader.Read<DateTime>();
        data.awardType = reader.Read<AwardType>();
        data.awardNum = reader.Read<int>();
        data.recieveStatu = reader.Read<RecieveStatu>();
    }
}
