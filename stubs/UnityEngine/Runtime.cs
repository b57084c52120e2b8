// Engine stand-in (plain): time, saved settings, the application, input, GUI buttons, logging and
// the asset types the scripts touch. Time and input are fed by the host's frames (Host).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
        public static float realtimeSinceStartup;

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0;
            timeScale = 1;
        }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory in this stub and are lost when the process ends, unlike
        /// Unity, which writes them to disk.
        /// </summary>
        static Dictionary<string, object> mValues = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return mValues.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return mValues.ContainsKey(key) && mValues[key] is int ? (int)mValues[key] : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            mValues[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return mValues.ContainsKey(key) && mValues[key] is string ? (string)mValues[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            mValues[key] = value;
        }

        public static void DeleteAll()
        {
            mValues.Clear();
        }

    }

    public static class Application
    {
        // The host builds scenes; a requested level is only recorded.
        public static string loadedLevelName = string.Empty;
        public static bool quitRequested;
        public static List<string> screenshots = new List<string>();

        public static RuntimePlatform platform
        {
            // Fixed in this stub, as is isEditor below, unlike Unity, which reports the platform
            // actually running.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static string persistentDataPath
        {
            // Both paths are the working directory in this stub, unlike Unity's
            // application-specific folders.
            get { return Directory.GetCurrentDirectory(); }
        }

        public static string dataPath
        {
            get { return Directory.GetCurrentDirectory(); }
        }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            loadedLevelName = name;
            return new AsyncOperation();
        }

        public static void Quit()
        {
            // Only a flag is set and the process keeps running, unlike Unity's player, which
            // exits.
            quitRequested = true;
        }

        public static void CaptureScreenshot(string fileName)
        {
            // Only the file name is recorded and no image is written, unlike Unity.
            screenshots.Add(fileName);
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> mPendingDown = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> mPendingUp = new HashSet<KeyCode>();
        internal static Touch[] mPendingTouches = new Touch[0];
        static HashSet<KeyCode> mDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> mUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> mHeld = new HashSet<KeyCode>();

        public static Touch[] touches = new Touch[0];

        internal static void Reset()
        {
            mPendingDown.Clear();
            mPendingUp.Clear();
            mDown.Clear();
            mUp.Clear();
            mHeld.Clear();
            mPendingTouches = touches = new Touch[0];
        }

        internal static void BeginFrame()
        {
            mDown = mPendingDown;
            mUp = mPendingUp;
            mPendingDown = new HashSet<KeyCode>();
            mPendingUp = new HashSet<KeyCode>();
            mHeld.UnionWith(mDown);
            mHeld.ExceptWith(mUp);
            touches = mPendingTouches;
            mPendingTouches = new Touch[0];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return mDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return mUp.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return mHeld.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            // The rectangle is ignored and nothing is drawn; the result only says whether the host
            // listed this text as pressed.
            return Host.mPressedButtons.Contains(text);
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text)
        {
            return Host.mPressedButtons.Contains(text);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class SystemInfo
    {
        public static int graphicsDeviceID
        {
            get { return 0; }
        }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public byte[] data = new byte[0];

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            // Returns the raw data array as is, with no PNG encoding, unlike Unity.
            return data;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }
}
