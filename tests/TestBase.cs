// Shared test setup: a fresh engine scene, fresh game statics and a save folder of each test's own.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "tank-tests-" + Guid.NewGuid().ToString("N"));

    protected TestBase()
    {
        Engine.Reset();
        ResetStatics();
        Application.persistentDataPath = saveFolder;
    }

    public void Dispose()
    {
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }

    // The game keeps its state in statics: each test starts from copies of their first values.
    static System.Collections.Generic.List<(FieldInfo field, object value)> initial;

    protected static void ResetStatics()
    {
        if (initial == null)
            initial = typeof(UIManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToList();
        foreach (var (field, value) in initial) field.SetValue(null, Copy(value));
    }

    static object Copy(object v)
    {
        if (v == null || v is string || v is UnityEngine.Object || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
        if (v is Array a)
        {
            var n = (Array)a.Clone();
            for (int i = 0; i < n.Length; i++) n.SetValue(Copy(a.GetValue(i)), i);
            return n;
        }
        var type = v.GetType();
        if (v is System.Collections.IList && type.IsGenericType) return Activator.CreateInstance(type, v);
        if (type.Namespace != null) return v;
        var c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
        foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(c, Copy(f.GetValue(v)));
        return c;
    }

    protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    // A scene object: its fields wired before it wakes, under an optional parent.
    protected static T Make<T>(string name, Action<T> wire = null, Component parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent) go.transform.parent = parent.transform;
        var c = go.AddComponent<T>();
        wire?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    // What NGUI sends on a click: the message, with the pressed button's GameObject.
    protected static void Click(Component screen, string message, string button = "Button")
    {
        screen.gameObject.SendMessage(message, new GameObject(button));
    }

    protected static void NoExceptions() { Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception")); }
}
