// Stand-in for Easy Save 2 (third-party file library, not the original): a working replacement
// that writes and reads tagged binary files under Application.persistentDataPath.
// File: "ES2S", int32 version 1, int32 tag count, then per tag: string tag, byte kind (0 value,
// 1 list/array), string element type name, int32 length, that many bytes of the value as its
// ES2Type wrote it (built-ins raw little-endian: int32, float32, bool byte, length-prefixed UTF-8
// string, vectors as floats, enums as int32; collections as int32 count then the elements).
// ES2Writer.Save merges into an existing file: tags written replace tags of the same name, the
// others stay. Serializers are every non-abstract ES2Type subclass with a parameterless ctor in
// this assembly (the game's ES2UserType_* and ES2_AudioClip), keyed by the type they pass to
// the base ctor, plus the built-ins below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class ES2
{
    public static bool Exists(string path) { return File.Exists(ES2File.FullPath(path)); }

    public static void Delete(string path)
    {
        string full = ES2File.FullPath(path);
        if (File.Exists(full)) File.Delete(full);
    }
}

public abstract class ES2Type
{
    public Type type;
    public byte key;

    protected ES2Type(Type type) { this.type = type; }

    public abstract void Write(object data, ES2Writer writer);
    public abstract object Read(ES2Reader reader);
    public virtual void Read(ES2Reader reader, object c)
    {
        throw new NotSupportedException("ES2: " + GetType().Name + " cannot read into an existing object");
    }
}

public sealed class ES2_float : ES2Type
{
    public ES2_float() : base(typeof(float)) { }
    public override void Write(object data, ES2Writer writer) { writer.writer.Write((float)data); }
    public override object Read(ES2Reader reader) { return reader.reader.ReadSingle(); }
}

sealed class ES2BuiltIn : ES2Type
{
    readonly Action<BinaryWriter, object> m_write;
    readonly Func<BinaryReader, object> m_read;

    public ES2BuiltIn(Type t, Action<BinaryWriter, object> w, Func<BinaryReader, object> r) : base(t) { m_write = w; m_read = r; }
    public override void Write(object data, ES2Writer writer) { m_write(writer.writer, data); }
    public override object Read(ES2Reader reader) { return m_read(reader.reader); }

    public static ES2BuiltIn ForEnum(Type t)
    {
        return new ES2BuiltIn(t, (w, o) => w.Write(Convert.ToInt32(o)), r => Enum.ToObject(t, r.ReadInt32()));
    }

    /// <summary>
    /// Only int, bool, string, Vector2, Vector3 and Quaternion are built in here; with ES2_float,
    /// enums and the game's own ES2Type classes, that is every type this stub can handle. Any other
    /// type, such as double, long or Color, makes ES2TypeManager.Get throw NotSupportedException,
    /// unlike Easy Save 2, which supports those types without extra code.
    /// </summary>
    public static IEnumerable<ES2Type> All()
    {
        yield return new ES2BuiltIn(typeof(int), (w, o) => w.Write((int)o), r => r.ReadInt32());
        yield return new ES2BuiltIn(typeof(bool), (w, o) => w.Write((bool)o), r => r.ReadBoolean());
        yield return new ES2BuiltIn(typeof(string), (w, o) => w.Write((string)o ?? ""), r => r.ReadString());
        yield return new ES2BuiltIn(typeof(Vector2), (w, o) => { var v = (Vector2)o; w.Write(v.x); w.Write(v.y); },
            r => new Vector2(r.ReadSingle(), r.ReadSingle()));
        yield return new ES2BuiltIn(typeof(Vector3), (w, o) => { var v = (Vector3)o; w.Write(v.x); w.Write(v.y); w.Write(v.z); },
            r => new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()));
        yield return new ES2BuiltIn(typeof(Quaternion), (w, o) => { var q = (Quaternion)o; w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); },
            r => new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()));
    }
}

static class ES2TypeManager
{
    static Dictionary<Type, ES2Type> s_types;
    static readonly object s_lock = new object();

    public static ES2Type Get(Type t)
    {
        lock (s_lock)
        {
            if (s_types == null) Build();
            if (s_types.TryGetValue(t, out var es2)) return es2;
            if (t.IsEnum) return s_types[t] = ES2BuiltIn.ForEnum(t);
        }
        throw new NotSupportedException("ES2: no ES2Type for " + t.FullName);
    }

    static void Build()
    {
        s_types = new Dictionary<Type, ES2Type>();
        foreach (var b in ES2BuiltIn.All()) s_types[b.type] = b;
        Type[] all;
        try { all = typeof(ES2Type).Assembly.GetTypes(); }
        catch (ReflectionTypeLoadException e) { all = Array.FindAll(e.Types, x => x != null); }
        foreach (Type t in all)
        {
            if (!typeof(ES2Type).IsAssignableFrom(t) || t.IsAbstract || t.ContainsGenericParameters) continue;
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) continue;
            var inst = (ES2Type)Activator.CreateInstance(t, true);
            if (inst.type != null) s_types[inst.type] = inst;
        }
    }
}

static class ES2File
{
    public sealed class Entry { public byte Kind; public string TypeName; public byte[] Data; }
    const string Magic = "ES2S";

    public static string FullPath(string path)
    {
        if (string.IsNullOrEmpty(path)) throw new ArgumentException("ES2: empty path");
        return Path.IsPathRooted(path) ? path : Path.Combine(Application.persistentDataPath, path);
    }

    public static List<KeyValuePair<string, Entry>> Load(string full)
    {
        var list = new List<KeyValuePair<string, Entry>>();
        using (var r = new BinaryReader(File.OpenRead(full), Encoding.UTF8))
        {
            if (r.BaseStream.Length < 12 || Encoding.ASCII.GetString(r.ReadBytes(4)) != Magic || r.ReadInt32() != 1)
                throw new InvalidDataException("ES2: " + full + " is not an ES2 file");
            int n = r.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                string tag = r.ReadString();
                var e = new Entry { Kind = r.ReadByte(), TypeName = r.ReadString() };
                e.Data = r.ReadBytes(r.ReadInt32());
                list.Add(new KeyValuePair<string, Entry>(tag, e));
            }
        }
        return list;
    }

    public static void Store(string full, List<KeyValuePair<string, Entry>> tags)
    {
        string dir = Path.GetDirectoryName(full);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        string tmp = full + ".tmp";
        using (var w = new BinaryWriter(File.Create(tmp), Encoding.UTF8))
        {
            w.Write(Encoding.ASCII.GetBytes(Magic));
            w.Write(1);
            w.Write(tags.Count);
            foreach (var t in tags)
            {
                w.Write(t.Key); w.Write(t.Value.Kind); w.Write(t.Value.TypeName);
                w.Write(t.Value.Data.Length); w.Write(t.Value.Data);
            }
        }
        File.Move(tmp, full, true);
    }
}

public sealed class ES2Writer : IDisposable
{
    public BinaryWriter writer;
    readonly string m_path;
    readonly List<KeyValuePair<string, ES2File.Entry>> m_tags = new List<KeyValuePair<string, ES2File.Entry>>();

    ES2Writer(string path)
    {
        m_path = ES2File.FullPath(path);
        writer = new BinaryWriter(new MemoryStream(), Encoding.UTF8);
    }

    public static ES2Writer Create(string path) { return new ES2Writer(path); }

    static Type TypeOf<T>(T value)
    {
        Type t = typeof(T);
        return value != null && (t == typeof(object) || t.IsInterface || t.IsAbstract) ? value.GetType() : t;
    }

    public void Write<T>(T param) { ES2TypeManager.Get(TypeOf(param)).Write(param, this); }

    public void Write<T>(T[] param)
    {
        var es2 = ES2TypeManager.Get(typeof(T));
        writer.Write(param == null ? 0 : param.Length);
        if (param != null) foreach (T item in param) es2.Write(item, this);
    }

    public void Write<T>(List<T> param)
    {
        var es2 = ES2TypeManager.Get(typeof(T));
        writer.Write(param == null ? 0 : param.Count);
        if (param != null) foreach (T item in param) es2.Write(item, this);
    }

    public void Write<T>(T param, string tag) { Tagged(tag, 0, TypeOf(param), () => Write(param)); }
    public void Write<T>(T[] param, string tag) { Tagged(tag, 1, typeof(T), () => Write(param)); }
    public void Write<T>(List<T> param, string tag) { Tagged(tag, 1, typeof(T), () => Write(param)); }

    void Tagged(string tag, byte kind, Type t, Action body)
    {
        if (tag == null) throw new ArgumentNullException(nameof(tag));
        BinaryWriter outer = writer;
        var ms = new MemoryStream();
        writer = new BinaryWriter(ms, Encoding.UTF8);
        try { body(); writer.Flush(); }
        finally { writer = outer; }
        m_tags.RemoveAll(x => x.Key == tag);
        m_tags.Add(new KeyValuePair<string, ES2File.Entry>(tag, new ES2File.Entry { Kind = kind, TypeName = t.FullName, Data = ms.ToArray() }));
    }

    public void Save()
    {
        var all = new List<KeyValuePair<string, ES2File.Entry>>();
        if (File.Exists(m_path))
        {
            try { all = ES2File.Load(m_path); }
            catch (Exception e) when (e is InvalidDataException || e is EndOfStreamException) { all.Clear(); }
        }
        foreach (var t in m_tags)
        {
            int i = all.FindIndex(x => x.Key == t.Key);
            if (i >= 0) all[i] = t; else all.Add(t);
        }
        ES2File.Store(m_path, all);
    }

    public void Dispose() { }
}

public sealed class ES2Reader : IDisposable
{
    public BinaryReader reader;
    readonly Dictionary<string, ES2File.Entry> m_tags = new Dictionary<string, ES2File.Entry>();

    ES2Reader(string path)
    {
        string full = ES2File.FullPath(path);
        if (!File.Exists(full)) throw new FileNotFoundException("ES2: no file at " + full, full);
        foreach (var t in ES2File.Load(full)) m_tags[t.Key] = t.Value;
        reader = new BinaryReader(new MemoryStream(new byte[0]), Encoding.UTF8);
    }

    public static ES2Reader Create(string path) { return new ES2Reader(path); }

    public bool TagExists(string tag) { return tag != null && m_tags.ContainsKey(tag); }

    void Enter(string tag, byte kind, Type t)
    {
        if (tag == null || !m_tags.TryGetValue(tag, out var e)) throw new KeyNotFoundException("ES2: tag '" + tag + "' does not exist");
        if (e.Kind != kind || e.TypeName != t.FullName)
            throw new InvalidDataException("ES2: tag '" + tag + "' holds " + (e.Kind == 1 ? "a collection of " : "") + e.TypeName + ", not " + (kind == 1 ? "a collection of " : "") + t.FullName);
        reader = new BinaryReader(new MemoryStream(e.Data, false), Encoding.UTF8);
    }

    public T Read<T>() { return (T)ES2TypeManager.Get(typeof(T)).Read(this); }
    public T Read<T>(string tag) { Enter(tag, 0, typeof(T)); return Read<T>(); }

    public void Read<T>(string tag, T c) where T : class
    {
        Enter(tag, 0, typeof(T));
        ES2TypeManager.Get(typeof(T)).Read(this, c);
    }

    public List<T> ReadList<T>() { return new List<T>(ReadArray<T>(ES2TypeManager.Get(typeof(T)))); }
    public List<T> ReadList<T>(string tag) { Enter(tag, 1, typeof(T)); return ReadList<T>(); }

    public T[] ReadArray<T>() { return ReadArray<T>(ES2TypeManager.Get(typeof(T))); }
    public T[] ReadArray<T>(string tag) { Enter(tag, 1, typeof(T)); return ReadArray<T>(); }

    public T[] ReadArray<T>(ES2Type type)
    {
        int n = reader.ReadInt32();
        if (n < 0) throw new InvalidDataException("ES2: negative count");
        var a = new T[n];
        for (int i = 0; i < n; i++) a[i] = (T)type.Read(this);
        return a;
    }

    public void Dispose() { }
}
