using System;
using System.Reflection;
using stub_server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>
/// Base of every test: a clean scene, the app's static state as at its start, and the server
/// stand-in that web_api and the room socket point at. Tests run one at a time.
/// </summary>
[Collection("engine")]
public abstract class SceneTest : IDisposable
{
    protected readonly game_server server = new game_server();

    protected SceneTest()
    {
        EngineHost.Reset();
        ResetAppState();
        server.Start();
        web_api.base_addres = server.BaseUrl;
        Jump_date_all.Instance_data.service_ip = "127.0.0.1";
        Jump_date_all.Instance_data.service_prot = server.SocketPort.ToString();
    }

    public void Dispose()
    {
        server.Dispose();
        EngineHost.Reset();
    }

    static System.Collections.Generic.List<(FieldInfo field, object value)> atStart;

    /// <summary>
    /// Every static field of the game's classes back to its value at start: values as they were,
    /// objects (lists, the socket's target, the form builder) made anew.
    /// </summary>
    static void ResetAppState()
    {
        if (atStart == null)
        {
            atStart = new System.Collections.Generic.List<(FieldInfo, object)>();
            foreach (Type t in typeof(mainstart).Assembly.GetTypes())
                if (!t.IsGenericTypeDefinition)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsInitOnly && !f.IsLiteral) atStart.Add((f, f.GetValue(null)));
        }
        foreach (var (f, v) in atStart)
        {
            bool fresh = v != null && !(v is string) && !v.GetType().IsValueType && !(v is Delegate) && v.GetType().GetConstructor(Type.EmptyTypes) != null;
            f.SetValue(null, fresh ? Activator.CreateInstance(v.GetType()) : v);
        }
    }

    /// <summary>A scene object, active, under parent when given.</summary>
    protected static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>One of the scene's canvases (named as in Canvas_def), shown or hidden.</summary>
    protected static GameObject Canvas(string name, bool shown = true)
    {
        var go = Obj(name);
        go.AddComponent<Canvas>();
        go.SetActive(shown);
        return go;
    }

    /// <summary>A child object holding one component, as a scene's control would.</summary>
    protected static T Ui<T>(string name, GameObject parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    protected static Text Label(string name, GameObject parent) => Ui<Text>(name, parent);

    protected static Button Btn(string name, GameObject parent) => Ui<Button>(name, parent);

    /// <summary>The room socket (load_show_sock), connected and logged in to the server stand-in.</summary>
    protected void Room()
    {
        Obj("room").AddComponent<load_show_sock>();
        Until(() => server.Received.Exists(r => r.Contains("|L1|")));
    }

    /// <summary>Frames until done (socket and HTTP replies arrive in real time); fails the test on a time-out.</summary>
    protected static void Until(Func<bool> done, float seconds = 30f)
    {
        Assert.True(EngineHost.RunUntil(done, seconds), "timed out");
    }

    /// <summary>The texts of every notice and message box now shown under parent.</summary>
    protected static string Shown(GameObject parent)
    {
        var sb = new System.Text.StringBuilder();
        foreach (Text t in parent.GetComponentsInChildren<Text>(false)) sb.Append(t.text).Append('\n');
        return sb.ToString();
    }
}
