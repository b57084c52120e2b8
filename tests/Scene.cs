using System;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds what a scene or prefab would hold: objects start inactive so the editor's fields can be set
// before Awake, then Start() wakes them the way loading the scene would.
public static class Scene
{
    public static void Reset()
    {
        Host.Reset();
        Rerun(typeof(Global));
        Rerun(typeof(WindowConstans));
        AudioController.Played.Clear();
    }

    // Runs a static class's initializer again; TypeInitializer.Invoke does not run it twice.
    static void Rerun(Type type)
    {
        DynamicMethod method = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        ((Action)method.CreateDelegate(typeof(Action)))();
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

    public static void NoErrors()
    {
        Assert.Empty(Host.Errors);
    }
}
