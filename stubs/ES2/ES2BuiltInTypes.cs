// Stand-in for Easy Save 2's built-in types that ES2Init registers (ES2_int, ES2_string, ...,
// ES2AutoSaveManager). The plain values (numbers, bool, char, string, DateTime, enums) are written
// with the BinaryWriter; the engine types are registered but never saved by the game, so theirs
// refuse to write or read.
using System;
using System.IO;
using UnityEngine;

// A type written and read by one BinaryWriter/BinaryReader call pair.
public abstract class ES2BinaryType<T> : ES2Type
{
    readonly Action<BinaryWriter, T> write;
    readonly Func<BinaryReader, T> read;

    protected ES2BinaryType(Action<BinaryWriter, T> write, Func<BinaryReader, T> read) : base(typeof(T))
    {
        this.write = write;
        this.read = read;
    }

    public override void Write(object data, ES2Writer writer)
    {
        write(writer.writer, (T)data);
    }

    public override object Read(ES2Reader reader)
    {
        return read(reader.reader);
    }
}

// A registered type that the stand-in does not save.
public abstract class ES2UnsavedType : ES2Type
{
    protected ES2UnsavedType(Type type) : base(type)
    {
    }

    /// <summary>
    /// This throws in this stub, unlike Easy Save 2, whose types for these engine classes write and
    /// read their values.
    /// </summary>
    public override void Write(object data, ES2Writer writer)
    {
        throw new NotSupportedException("ES2 stand-in does not save " + type.Name);
    }

    public override object Read(ES2Reader reader)
    {
        throw new NotSupportedException("ES2 stand-in does not load " + type.Name);
    }
}

public sealed class ES2_bool : ES2BinaryType<bool>
{
    public ES2_bool() : base((w, v) => w.Write(v), r => r.ReadBoolean())
    {
    }
}

public sealed class ES2_byte : ES2BinaryType<byte>
{
    public ES2_byte() : base((w, v) => w.Write(v), r => r.ReadByte())
    {
    }
}

public sealed class ES2_char : ES2BinaryType<char>
{
    public ES2_char() : base((w, v) => w.Write(v), r => r.ReadChar())
    {
    }
}

public sealed class ES2_decimal : ES2BinaryType<decimal>
{
    public ES2_decimal() : base((w, v) => w.Write(v), r => r.ReadDecimal())
    {
    }
}

public sealed class ES2_double : ES2BinaryType<double>
{
    public ES2_double() : base((w, v) => w.Write(v), r => r.ReadDouble())
    {
    }
}

public sealed class ES2_float : ES2BinaryType<float>
{
    public ES2_float() : base((w, v) => w.Write(v), r => r.ReadSingle())
    {
    }
}

public sealed class ES2_int : ES2BinaryType<int>
{
    public ES2_int() : base((w, v) => w.Write(v), r => r.ReadInt32())
    {
    }
}

public sealed class ES2_long : ES2BinaryType<long>
{
    public ES2_long() : base((w, v) => w.Write(v), r => r.ReadInt64())
    {
    }
}

public sealed class ES2_short : ES2BinaryType<short>
{
    public ES2_short() : base((w, v) => w.Write(v), r => r.ReadInt16())
    {
    }
}

public sealed class ES2_uint : ES2BinaryType<uint>
{
    public ES2_uint() : base((w, v) => w.Write(v), r => r.ReadUInt32())
    {
    }
}

public sealed class ES2_ulong : ES2BinaryType<ulong>
{
    public ES2_ulong() : base((w, v) => w.Write(v), r => r.ReadUInt64())
    {
    }
}

public sealed class ES2_ushort : ES2BinaryType<ushort>
{
    public ES2_ushort() : base((w, v) => w.Write(v), r => r.ReadUInt16())
    {
    }
}

public sealed class ES2_sbyte : ES2BinaryType<sbyte>
{
    public ES2_sbyte() : base((w, v) => w.Write(v), r => r.ReadSByte())
    {
    }
}

public sealed class ES2_string : ES2BinaryType<string>
{
    public ES2_string() : base((w, v) => { w.Write(v != null); if (v != null) w.Write(v); }, r => r.ReadBoolean() ? r.ReadString() : null)
    {
    }
}

public sealed class ES2_DateTime : ES2BinaryType<DateTime>
{
    public ES2_DateTime() : base((w, v) => w.Write(v.ToBinary()), r => DateTime.FromBinary(r.ReadInt64()))
    {
    }
}

// Every enum, as its number; ES2Reader.Read<T> turns it back into T.
public sealed class ES2_Enum : ES2Type
{
    public ES2_Enum() : base(typeof(Enum))
    {
    }

    public override void Write(object data, ES2Writer writer)
    {
        writer.writer.Write(Convert.ToInt64(data));
    }

    public override object Read(ES2Reader reader)
    {
        return reader.reader.ReadInt64();
    }
}

public sealed class ES2_Vector2 : ES2UnsavedType
{
    public ES2_Vector2() : base(typeof(Vector2))
    {
    }
}

public sealed class ES2_Vector3 : ES2UnsavedType
{
    public ES2_Vector3() : base(typeof(Vector3))
    {
    }
}

public sealed class ES2_Vector4 : ES2UnsavedType
{
    public ES2_Vector4() : base(typeof(Vector4))
    {
    }
}

public sealed class ES2_Texture2D : ES2UnsavedType
{
    public ES2_Texture2D() : base(typeof(Texture2D))
    {
    }
}

public sealed class ES2_Quaternion : ES2UnsavedType
{
    public ES2_Quaternion() : base(typeof(Quaternion))
    {
    }
}

public sealed class ES2_Mesh : ES2UnsavedType
{
    public ES2_Mesh() : base(typeof(Mesh))
    {
    }
}

public sealed class ES2_Color : ES2UnsavedType
{
    public ES2_Color() : base(typeof(Color))
    {
    }
}

public sealed class ES2_Color32 : ES2UnsavedType
{
    public ES2_Color32() : base(typeof(Color32))
    {
    }
}

public sealed class ES2_Material : ES2UnsavedType
{
    public ES2_Material() : base(typeof(Material))
    {
    }
}

public sealed class ES2_Rect : ES2UnsavedType
{
    public ES2_Rect() : base(typeof(Rect))
    {
    }
}

public sealed class ES2_Bounds : ES2UnsavedType
{
    public ES2_Bounds() : base(typeof(Bounds))
    {
    }
}

public sealed class ES2_Transform : ES2UnsavedType
{
    public ES2_Transform() : base(typeof(Transform))
    {
    }
}

public sealed class ES2_BoxCollider : ES2UnsavedType
{
    public ES2_BoxCollider() : base(typeof(BoxCollider))
    {
    }
}

public sealed class ES2_CapsuleCollider : ES2UnsavedType
{
    public ES2_CapsuleCollider() : base(typeof(CapsuleCollider))
    {
    }
}

public sealed class ES2_SphereCollider : ES2UnsavedType
{
    public ES2_SphereCollider() : base(typeof(SphereCollider))
    {
    }
}

public sealed class ES2_MeshCollider : ES2UnsavedType
{
    public ES2_MeshCollider() : base(typeof(MeshCollider))
    {
    }
}

public sealed class ES2_Matrix4x4 : ES2UnsavedType
{
    public ES2_Matrix4x4() : base(typeof(Matrix4x4))
    {
    }
}

public sealed class ES2_BoneWeight : ES2UnsavedType
{
    public ES2_BoneWeight() : base(typeof(BoneWeight))
    {
    }
}

public sealed class ES2_GradientAlphaKey : ES2UnsavedType
{
    public ES2_GradientAlphaKey() : base(typeof(GradientAlphaKey))
    {
    }
}

public sealed class ES2_GradientColorKey : ES2UnsavedType
{
    public ES2_GradientColorKey() : base(typeof(GradientColorKey))
    {
    }
}

public sealed class ES2_Gradient : ES2UnsavedType
{
    public ES2_Gradient() : base(typeof(Gradient))
    {
    }
}

public sealed class ES2_Sprite : ES2UnsavedType
{
    public ES2_Sprite() : base(typeof(Sprite))
    {
    }
}

public sealed class ES2_ES2AutoSaveManager : ES2UnsavedType
{
    public ES2_ES2AutoSaveManager() : base(typeof(ES2AutoSaveManager))
    {
    }
}

public sealed class ES2_PolygonCollider2D : ES2UnsavedType
{
    public ES2_PolygonCollider2D() : base(typeof(PolygonCollider2D))
    {
    }
}

public sealed class ES2_object : ES2UnsavedType
{
    public ES2_object() : base(typeof(object))
    {
    }
}

public sealed class ES2_Texture : ES2UnsavedType
{
    public ES2_Texture() : base(typeof(Texture))
    {
    }
}

/// <summary>
/// This is an empty component in this stub, unlike Easy Save 2, where it runs the scene's auto
/// save.
/// </summary>
public class ES2AutoSaveManager : MonoBehaviour
{
}
