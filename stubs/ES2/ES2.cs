// Replacement for Easy Save 2 (outside code that can't be had here): save files under Application.persistentDataPath.
// "NAME?tag=T" is the entry T inside the file NAME; a path with no tag is the whole file.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ES2
{
    public static void Save<T>(T value, string path)
    {
        string tag;
        string file = Split(path, out tag);
        Dictionary<string, byte[]> entries = tag == "" ? new Dictionary<string, byte[]>() : Read(file);
        entries[tag] = Encode(value);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (BinaryWriter w = new BinaryWriter(File.Create(file)))
        {
            foreach (KeyValuePair<string, byte[]> e in entries)
            {
                w.Write(e.Key);
                w.Write(e.Value.Length);
                w.Write(e.Value);
            }
        }
    }

    /// <summary>
    /// Only int, float and Vector3 are decoded, and any other T is read as a Vector3; Easy Save 2
    /// handles many more types.
    /// </summary>
    public static T Load<T>(string path)
    {
        byte[] d = Entry(path);
        if (typeof(T) == typeof(int)) return (T)(object)BitConverter.ToInt32(d, 0);
        if (typeof(T) == typeof(float)) return (T)(object)BitConverter.ToSingle(d, 0);
        return (T)(object)new Vector3(BitConverter.ToSingle(d, 0), BitConverter.ToSingle(d, 4), BitConverter.ToSingle(d, 8));
    }

    /// <summary>
    /// Only a byte[] entry loads here, and any other T throws InvalidCastException on the cast;
    /// Easy Save 2 loads arrays of many types.
    /// </summary>
    public static T[] LoadArray<T>(string path)
    {
        return (T[])(object)Entry(path);
    }

    public static bool Exists(string path)
    {
        string tag;
        string file = Split(path, out tag);
        return File.Exists(file) && (tag == "" || Read(file).ContainsKey(tag));
    }

    /// <summary>
    /// With a tag this deletes the whole file NAME; Easy Save 2 removes only the tagged entry.
    /// </summary>
    public static void Delete(string path)
    {
        string tag;
        File.Delete(Split(path, out tag));
    }

    public static string[] GetFiles(string folder, string pattern)
    {
        string dir = Path.Combine(Application.persistentDataPath, folder);
        Directory.CreateDirectory(dir);
        return Array.ConvertAll(Directory.GetFiles(dir, pattern), Path.GetFileName);
    }

    static string Split(string path, out string tag)
    {
        int i = path.IndexOf("?tag=");
        tag = i < 0 ? "" : path.Substring(i + 5);
        return Path.Combine(Application.persistentDataPath, i < 0 ? path : path.Substring(0, i));
    }

    static Dictionary<string, byte[]> Read(string file)
    {
        Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
        if (!File.Exists(file)) return entries;
        using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
        {
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string key = r.ReadString();
                entries[key] = r.ReadBytes(r.ReadInt32());
            }
        }
        return entries;
    }

    static byte[] Entry(string path)
    {
        string tag;
        string file = Split(path, out tag);
        byte[] d;
        if (!Read(file).TryGetValue(tag, out d)) throw new FileNotFoundException("ES2: nothing saved at " + path);
        return d;
    }

    static byte[] Encode(object value)
    {
        if (value is byte[]) return (byte[])value;
        if (value is int) return BitConverter.GetBytes((int)value);
        if (value is float) return BitConverter.GetBytes((float)value);
        Vector3 v = (Vector3)value;
        byte[] d = new byte[12];
        BitConverter.GetBytes(v.x).CopyTo(d, 0);
        BitConverter.GetBytes(v.y).CopyTo(d, 4);
        BitConverter.GetBytes(v.z).CopyTo(d, 8);
        return d;
    }
}
