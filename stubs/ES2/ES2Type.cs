// Stand-in for Easy Save 2's type machinery: ES2Type (the serializer base class the project's
// ES2UserType_* classes derive from), ES2TypeManager (the registry ES2Init fills), ES2Writer and
// ES2Reader. A value is written by the ES2Type registered for its type (enums by the one for
// System.Enum); arrays and lists as a count and their items, dictionaries as a count and key/value
// pairs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public abstract class ES2Type
{
    public Type type;
    public byte key;

    public ES2Type(Type type)
    {
        this.type = type;
    }

    public abstract void Write(object data, ES2Writer writer);

    public abstract object Read(ES2Reader reader);

    public virtual void Read(ES2Reader reader, object obj)
    {
    }

    // A new component of type T on a new GameObject, to load a component's fields into.
    protected T GetOrCreate<T>() where T : Component
    {
        return new GameObject().AddComponent<T>();
    }
}

public static class ES2TypeManager
{
    public static Dictionary<Type, ES2Type> types;

    internal static ES2Type GetES2Type(Type type)
    {
        return types[type.IsEnum ? typeof(Enum) : type];
    }
}

public class ES2Writer
{
    public BinaryWriter writer;

    public ES2Writer(BinaryWriter writer)
    {
        this.writer = writer;
    }

    public void Write<T>(T param)
    {
        ES2TypeManager.GetES2Type(typeof(T)).Write(param, this);
    }

    public void Write<T>(T[] param)
    {
        writer.Write(param.Length);
        foreach (T item in param)
        {
            Write(item);
        }
    }

    public void Write<T>(List<T> param)
    {
        writer.Write(param.Count);
        foreach (T item in param)
        {
            Write(item);
        }
    }

    public void Write<TKey, TValue>(Dictionary<TKey, TValue> param)
    {
        writer.Write(param.Count);
        foreach (KeyValuePair<TKey, TValue> pair in param)
        {
            Write(pair.Key);
            Write(pair.Value);
        }
    }
}

public class ES2Reader
{
    public BinaryReader reader;

    public ES2Reader(BinaryReader reader)
    {
        this.reader = reader;
    }

    public T Read<T>()
    {
        object value = ES2TypeManager.GetES2Type(typeof(T)).Read(this);
        return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)value;
    }

    public T[] ReadArray<T>(ES2Type type)
    {
        T[] items = new T[reader.ReadInt32()];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = (T)type.Read(this);
        }
        return items;
    }

    public List<T> ReadList<T>()
    {
        int count = reader.ReadInt32();
        List<T> items = new List<T>(count);
        for (int i = 0; i < count; i++)
        {
            items.Add(Read<T>());
        }
        return items;
    }

    public Dictionary<TKey, TValue> ReadDictionary<TKey, TValue>()
    {
        int count = reader.ReadInt32();
        Dictionary<TKey, TValue> items = new Dictionary<TKey, TValue>(count);
        for (int i = 0; i < count; i++)
        {
            TKey key = Read<TKey>();
            items.Add(key, Read<TValue>());
        }
        return items;
    }
}
