/*
 * Runs the loader scene against a local HTTP game server and reports what the scripts left behind
 * in Global. A free loopback port is found first, then GameServer starts there and
 * Global.ServerSource points at it. Every loader object is wired under an inactive root and the
 * root is switched on only at the end. Frames are then stepped through Host until a script sets
 * Application.loadedLevelName or 900 frames pass. Whenever the name-entry panel shows, the
 * random-name and Yes buttons are clicked the way a player would. The results and any collected
 * script exceptions are printed before the server is stopped.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

// The host's part: starts the game server stand-in, builds the loader scene, runs its frames, answers
// the name entry and prints what the loader asked for.
public static class Program
{
    public static void Main()
    {
        // Port 0 makes the OS choose a free port. The probe is stopped at once so GameServer can
        // bind the port it picked.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer.Start(port, Path.Combine(AppContext.BaseDirectory, "data"));
        // This must be set before the first frame, because the loader's scripts only start running
        // inside Host.Frame.
        Global.ServerSource = "http://127.0.0.1:" + port + "/";

        // The loader scene, as the editor would have wired it.
        GameObject root = new GameObject("UI Root");
        // With the root inactive, the components added below stay dormant. They wake only when the
        // root is activated at the end, after every field they read has been filled in.
        root.SetActive(false);
        GameObject camera = Child(root, "Main Camera2");
        camera.AddComponent<gunshiTest>();
        GlobalMethod server = camera.AddComponent<GlobalMethod>();
        GameObject music = Child(root, "MusicManager");
        music.AddComponent<GlobalMethod>();
        music.AddComponent<updatePower>();
        Child(root, "DownloadUpdatePanel").AddComponent<DownloadUpdatePanelScript>();
        loadingUI loader = Child(root, "loadingUI").AddComponent<loadingUI>();
        loader.TargeTransform = root.transform;
        loader.CustomTextAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "LevelCustomConfig.xml")));
        loader.MyGlobalMethod = server;
        loader.inputObj = Child(root, "NameEntry");
        loader.nameInput = Child(loader.inputObj, "NameInput").AddComponent<UIInput>();
        loader.btnYes = Child(loader.inputObj, "BtnYes");
        loader.randomBtn = Child(loader.inputObj, "BtnRandom");
        loader.inputObj.SetActive(false);
        loader.MUiSlider = Child(root, "LoadingSlider").AddComponent<UISlider>();
        loader.MUiSlider.gameObject.AddComponent<LoadingProgressBar>();
        loader.MUiSlider.gameObject.SetActive(false);
        loader.SectionUiSlider = Child(root, "SectionSlider").AddComponent<UISlider>();
        loader.SectionUiSlider.gameObject.AddComponent<LoadingProgressBar>();
        root.SetActive(true);

        // At Host's default step of 1/30 s, 900 frames is 30 seconds of game time. The loop stops
        // early once the loader requests a level, because loadedLevelName is no longer empty then.
        for (int frame = 0; frame < 900 && Application.loadedLevelName == string.Empty; frame++)
        {
            Host.Frame();
            // This is checked after every frame, so the panel is answered in the same frame it
            // appears.
            if (loader.inputObj.activeSelf)
            {
                Console.WriteLine("Name entry shown; pressing the random-name button, then Yes.");
                Click(loader.randomBtn);
                Console.WriteLine("Name: " + loader.nameInput.text);
                Click(loader.btnYes);
            }
        }

        Console.WriteLine("Level requested: " + Application.loadedLevelName);
        Role role = Global.CurrentRole;
        // Global.CurrentRole is still null if no role was loaded or created, and then the role
        // line is skipped.
        if (role != null)
        {
            Console.WriteLine("Role: " + role.name + " (id " + role._id + ", account " + role.owner + "), gold " + role.money
                + ", diamonds " + role.DiamondNum + ", power " + role.power);
        }
        Console.WriteLine("Notice: " + Global.Noti + (Global.isUpDateNoti ? " (update to " + Global.NewVersion + ")" : string.Empty));
        Console.WriteLine("Rows: customs " + Global.Customs.Count + ", levels " + Global.Levels.Count + ", fashions " + Global.Fashions.Count
            + ", helps " + Global.Helps.Count + ", achievements " + Global.Achievements.Count + ", actions " + Global.Actions.Count
            + ", lotteries " + Global.Lotteries.Count + ", tips " + Global.TipDictionary.Count + ", role names "
            + Global.RoleNames["f_nmList"].Count + ", gifts " + Global.Gifts.Count + ", missions " + Global.Missions.Count
            + ", package " + Global.PackageName);
        Console.WriteLine("Chapter atlases downloaded: " + string.Join(", ", Global.LevelCustomAtlases.Keys));
        foreach (Exception e in Host.Errors)
        {
            Console.WriteLine("Script error: " + e.Message);
        }
        GameServer.Stop();
    }

    /// <summary>
    /// The child takes its parent's active state through the hierarchy, so children made under the
    /// inactive root stay dormant as well.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // What NGUI's camera does on a tap.
    static void Click(GameObject button)
    {
        // The handler held by the button's listener is invoked directly, as a tap would invoke it.
        // One frame then runs so the handler's work, such as a started coroutine, can advance
        // before the caller reads the result.
        UIEventListener.Get(button).onClick(button);
        Host.Frame();
    }
}
