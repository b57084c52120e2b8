using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds what a scene or prefab would hold: objects start inactive so the editor's fields can be set
// before Awake, then Start() wakes them the way loading the scene would.
public static class Scene
{
    static string mServerUrl;

    public static void Reset()
    {
        Host.Reset();
        Rerun(typeof(Global));
        Rerun(typeof(WindowConstans));
        AudioController.Played.Clear();
        if (mServerUrl != null)
        {
            Global.ServerSource = mServerUrl;
        }
    }

    // Clears a type's static fields and runs its static initializers again (TypeInitializer.Invoke
    // only runs them once).
    static void Rerun(Type type)
    {
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsLiteral && !f.IsInitOnly)
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        DynamicMethod method = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        ((Action)method.CreateDelegate(typeof(Action)))();
    }

    // Starts the game server stand-in once per test run on a free port and points Global at it.
    public static void StartServer()
    {
        if (mServerUrl == null)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            GameServer.Start(port, Path.Combine(AppContext.BaseDirectory, "data"));
            mServerUrl = "http://127.0.0.1:" + port + "/";
        }
        Global.ServerSource = mServerUrl;
    }

    // Starts the server and puts the role on it as the current role.
    public static void ServerRole(Role role)
    {
        StartServer();
        GameServer.Roles[role._id] = Newtonsoft.Json.Linq.JObject.FromObject(role);
        Global.CurrentRole = role;
    }

    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    public static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    public static GameObject Prefab(string name)
    {
        return Host.MakePrefab(new GameObject(name));
    }

    public static void Start(GameObject root)
    {
        root.SetActive(true);
        Host.Frame();
    }

    // What NGUI's camera does on a tap.
    public static void Click(GameObject button)
    {
        UIEventListener.Get(button).onClick(button);
        Host.Frame();
    }

    // A StringToNumimage on go that draws digit sprites under a child "digits".
    public static StringToNumimage Digits(GameObject go)
    {
        GameObject digit = Prefab("digit");
        digit.AddComponent<UISprite>();
        StringToNumimage s = go.AddComponent<StringToNumimage>();
        s.PrefabGameObject = digit;
        s.TargeTransform = Child(go, "digits").transform;
        return s;
    }

    // The number a StringToNumimage shows.
    public static string Number(StringToNumimage s)
    {
        string text = string.Empty;
        for (int i = 0; i < s.TargeTransform.childCount; i++)
        {
            text += s.TargeTransform.GetChild(i).GetComponent<UISprite>().spriteName;
        }
        return text;
    }

    public static void NoErrors()
    {
        Assert.Empty(Host.Errors);
    }
}
