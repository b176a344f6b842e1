// Stand-in for Easy Save 2's ES2 class: saves by key into one default file,
// <UnityEngine.Engine.SaveFolder>/es2/default.txt, a JSON object of key -> the value's bytes
// (base64). The bytes are written and read by ES2Writer/ES2Reader through the ES2Type registered for
// each type in ES2TypeManager (ES2Init.Init must have run), so values survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class ES2
{
    public static bool initialised;

    static Dictionary<string, string> entries;
    static string entriesFile;

    static string DefaultFolder
    {
        get { return Path.Combine(Engine.SaveFolder, "es2"); }
    }

    static string DefaultFile
    {
        get { return Path.Combine(DefaultFolder, "default.txt"); }
    }

    // The saved entries, read from the default file the first time (or after the save folder
    // changed).
    static Dictionary<string, string> Entries
    {
        get
        {
            if (entries == null || entriesFile != DefaultFile)
            {
                entriesFile = DefaultFile;
                entries = File.Exists(entriesFile)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(entriesFile))
                    : new Dictionary<string, string>();
            }
            return entries;
        }
    }

    public static void Save<T>(T param, string identifier)
    {
        Store(identifier, writer => writer.Write(param));
    }

    public static void Save<T>(List<T> param, string identifier)
    {
        Store(identifier, writer => writer.Write(param));
    }

    public static void Save<T>(T[] param, string identifier)
    {
        Store(identifier, writer => writer.Write(param));
    }

    public static T Load<T>(string identifier)
    {
        return Open(identifier).Read<T>();
    }

    public static List<T> LoadList<T>(string identifier)
    {
        return Open(identifier).ReadList<T>();
    }

    public static T[] LoadArray<T>(string identifier)
    {
        return Open(identifier).ReadList<T>().ToArray();
    }

    public static bool Exists(string identifier)
    {
        return Entries.ContainsKey(identifier);
    }

    public static void Delete(string identifier)
    {
        if (Entries.Remove(identifier))
        {
            Flush();
        }
    }

    public static void DeleteDefaultFolder()
    {
        if (Directory.Exists(DefaultFolder))
        {
            Directory.Delete(DefaultFolder, true);
        }
        entries = null;
    }

    static void Store(string identifier, Action<ES2Writer> write)
    {
        MemoryStream stream = new MemoryStream();
        write(new ES2Writer(new BinaryWriter(stream)));
        Entries[identifier] = Convert.ToBase64String(stream.ToArray());
        Flush();
    }

    static ES2Reader Open(string identifier)
    {
        byte[] bytes = Convert.FromBase64String(Entries[identifier]);
        return new ES2Reader(new BinaryReader(new MemoryStream(bytes)));
    }

    static void Flush()
    {
        Directory.CreateDirectory(DefaultFolder);
        File.WriteAllText(DefaultFile, JsonConvert.SerializeObject(Entries, Formatting.Indented));
    }
}
