// Engine stand-in (plain): the host's part. The example and the tests build scenes in code and run
// frames through this class; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public string method;
            public float at;
            public float rate;
        }

        internal static List<GameObject> mScene = new List<GameObject>();
        internal static List<Object> mToDestroy = new List<Object>();
        static Dictionary<string, MethodInfo> mMethods = new Dictionary<string, MethodInfo>();
        internal static HashSet<string> mPressedButtons = new HashSet<string>();
        static HashSet<string> mPendingButtons = new HashSet<string>();

        // Exceptions the scripts threw; the engine logs them and goes on.
        public static List<Exception> Errors = new List<Exception>();

        public static void Reset()
        {
            mScene.Clear();
            mToDestroy.Clear();
            mPendingButtons.Clear();
            mPressedButtons.Clear();
            Errors.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.Reset();
            Application.loadedLevelName = string.Empty;
            Application.quitRequested = false;
            Application.screenshots.Clear();
            AndroidJavaObject.Calls.Clear();
        }

        // One frame: pending Start, Update, coroutines and invokes, LateUpdate, OnGUI, end-of-frame destroys.
        public static void Frame(float seconds = 1 / 30f)
        {
            Time.Advance(seconds);
            Input.BeginFrame();
            foreach (Behaviour b in Live())
            {
                if (!b.mStarted && Alive(b))
                {
                    b.mStarted = true;
                    object r = Call(b, "Start", null);
                    if (r is IEnumerator && b is MonoBehaviour)
                    {
                        ((MonoBehaviour)b).StartCoroutine((IEnumerator)r);
                    }
                }
            }
            Send("Update");
            foreach (Behaviour b in Live())
            {
                MonoBehaviour m = b as MonoBehaviour;
                if (m == null)
                {
                    continue;
                }
                foreach (Coroutine c in m.mCoroutines.ToArray())
                {
                    if (!c.mDone && m.gameObject.activeInHierarchy && !m.mDestroyed && Ready(c))
                    {
                        Step(c);
                    }
                }
                foreach (Invocation i in m.mInvokes.ToArray())
                {
                    if (Time.time >= i.at && Alive(m))
                    {
                        if (i.rate > 0)
                        {
                            i.at += i.rate;
                        }
                        else
                        {
                            m.mInvokes.Remove(i);
                        }
                        Call(m, i.method, null);
                    }
                }
            }
            Send("LateUpdate");
            mPressedButtons = mPendingButtons;
            mPendingButtons = new HashSet<string>();
            // Unity calls OnGUI several times per frame, once for each GUI event such as layout,
            // repaint and input. This stub calls it once per frame, so presses queued with
            // PressButton are seen by that single pass only.
            Send("OnGUI");
            mPressedButtons.Clear();
            EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += 1 / 30f)
            {
                Frame();
            }
        }

        // Turns a GameObject into an asset: out of the scene, no messages; instantiating it puts the clone in the scene.
        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.Detach();
            SetAsset(go, true);
            return go;
        }

        // The next OnGUI pass sees a press on the button with this text.
        public static void PressButton(string text)
        {
            mPendingButtons.Add(text);
        }

        public static void KeyDown(KeyCode key)
        {
            Input.mPendingDown.Add(key);
        }

        public static void KeyUp(KeyCode key)
        {
            Input.mPendingUp.Add(key);
        }

        // Touches seen during the next frame only.
        public static void Touch(params Vector2[] positions)
        {
            Input.mPendingTouches = positions.Select(p => new Touch { position = p }).ToArray();
        }

        static void Send(string message)
        {
            foreach (Behaviour b in Live())
            {
                if (Alive(b) && b.mStarted)
                {
                    Call(b, message, null);
                }
            }
        }

        static bool Alive(Behaviour b)
        {
            return !b.mDestroyed && b.enabled && b.mAwoken && b.gameObject.InScene && b.gameObject.activeInHierarchy;
        }

        static List<Behaviour> Live()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in mScene.ToArray())
            {
                if (go.InScene && go.activeInHierarchy)
                {
                    foreach (Component c in go.mComponents.ToArray())
                    {
                        if (c is Behaviour && !c.mDestroyed)
                        {
                            list.Add((Behaviour)c);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Unlike Unity, this stub never sends OnDestroy when a GameObject or component is
        /// destroyed. Only OnDisable is sent, and only to behaviours that had been sent OnEnable.
        /// </summary>
        static void EndOfFrame()
        {
            while (mToDestroy.Count > 0)
            {
                Object[] list = mToDestroy.ToArray();
                mToDestroy.Clear();
                foreach (Object o in list)
                {
                    if (o.mDestroyed)
                    {
                        continue;
                    }
                    if (o is GameObject)
                    {
                        GameObject go = (GameObject)o;
                        if (go.InScene && go.activeInHierarchy)
                        {
                            Deactivate(go);
                        }
                        go.transform.Detach();
                        Kill(go);
                    }
                    else if (o is Component)
                    {
                        Component c = (Component)o;
                        if (c is Behaviour && ((Behaviour)c).mEnableSent)
                        {
                            ((Behaviour)c).mEnableSent = false;
                            Call(c, "OnDisable", null);
                        }
                        StopAll(c);
                        c.gameObject.mComponents.Remove(c);
                        c.mDestroyed = true;
                    }
                    else
                    {
                        o.mDestroyed = true;
                    }
                }
            }
        }

        static void Kill(GameObject go)
        {
            foreach (Transform t in go.transform.mChildren.ToArray())
            {
                Kill(t.gameObject);
            }
            foreach (Component c in go.mComponents)
            {
                StopAll(c);
                c.mDestroyed = true;
            }
            go.mDestroyed = true;
            mScene.Remove(go);
        }

        static void StopAll(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null)
            {
                m.StopAllCoroutines();
                m.mInvokes.Clear();
            }
        }

        internal static void SetAsset(GameObject go, bool asset)
        {
            go.mIsAsset = asset;
            mScene.Remove(go);
            if (!asset)
            {
                mScene.Add(go);
            }
            foreach (Transform t in go.transform.mChildren)
            {
                SetAsset(t.gameObject, asset);
            }
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (!go.InScene || before == after)
            {
                return;
            }
            if (after)
            {
                Activate(go);
            }
            else
            {
                Deactivate(go);
            }
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.mComponents.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.mDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (!b.mAwoken)
                {
                    Wake(b);
                }
                else if (b.enabled && !b.mEnableSent)
                {
                    b.mEnableSent = true;
                    Call(b, "OnEnable", null);
                }
            }
            foreach (Transform t in go.transform.mChildren.ToArray())
            {
                if (t.gameObject.activeSelf && go.activeInHierarchy)
                {
                    Activate(t.gameObject);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.mComponents.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.mEnableSent)
                {
                    b.mEnableSent = false;
                    Call(b, "OnDisable", null);
                }
                if (b != null)
                {
                    StopAll(b);
                }
            }
            foreach (Transform t in go.transform.mChildren.ToArray())
            {
                if (t.gameObject.activeSelf)
                {
                    Deactivate(t.gameObject);
                }
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (b.mAwoken)
            {
                return;
            }
            b.mAwoken = true;
            Call(b, "Awake", null);
            if (b.enabled && !b.mEnableSent && !b.mDestroyed && b.gameObject.activeInHierarchy)
            {
                b.mEnableSent = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void SetEnabledState(Behaviour b, bool value)
        {
            if (value && !b.mEnableSent)
            {
                b.mEnableSent = true;
                Call(b, "OnEnable", null);
            }
            else if (!value && b.mEnableSent)
            {
                b.mEnableSent = false;
                Call(b, "OnDisable", null);
            }
        }

        // Calls a method by name, private too; a method with one parameter gets the argument.
        internal static object Call(object target, string name, object arg)
        {
            Type type = target.GetType();
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (!mMethods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                        .OrderByDescending(x => x.GetParameters().Length == (arg == null ? 0 : 1))
                        .FirstOrDefault();
                }
                mMethods[key] = m;
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static void Step(Coroutine c)
        {
            while (!c.mDone)
            {
                if (c.mStack.Count == 0)
                {
                    c.mDone = true;
                    c.mOwner.mCoroutines.Remove(c);
                    return;
                }
                IEnumerator e = c.mStack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Report(ex);
                    c.mDone = true;
                    c.mOwner.mCoroutines.Remove(c);
                    return;
                }
                if (!more)
                {
                    c.mStack.Pop();
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator)
                {
                    c.mStack.Push((IEnumerator)y);
                    continue;
                }
                c.mWait = y;
                if (y is WaitForSeconds)
                {
                    c.mWaitUntil = Time.time + ((WaitForSeconds)y).mSeconds;
                }
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            object w = c.mWait;
            if (w is WaitForSeconds)
            {
                return Time.time >= c.mWaitUntil;
            }
            if (w is YieldInstruction)
            {
                return !((YieldInstruction)w).keepWaiting;
            }
            return true;
        }

        // Deep-clones a hierarchy: new components whose public and [SerializeField] fields are copied,
        // references inside the original hierarchy remapped to the clone.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(original, null, map, sources);
            foreach (Component src in sources)
            {
                object dst = map[src];
                for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        {
                            // Unity's Instantiate copies only serializable fields and gives the
                            // clone its own copies of serialized lists and nested serializable
                            // classes. Here every public or [SerializeField] field is copied
                            // whatever its type. Arrays get a shallow copy, and other reference
                            // values such as List or Dictionary instances end up shared by the
                            // original and the clone.
                            f.SetValue(dst, Remap(f.GetValue(src), map));
                        }
                    }
                }
            }
            root.name = original.name + "(Clone)";
            SetAsset(root, false);
            if (root.activeSelf)
            {
                Activate(root);
            }
            return root;
        }

        static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject go = new GameObject(src.name, true);
            go.SetActiveRaw(src.activeSelf);
            map[src] = go;
            if (parent != null)
            {
                go.transform.SetParentRaw(parent.transform);
            }
            foreach (Component c in src.mComponents)
            {
                Component n = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType());
                if (!(c is Transform))
                {
                    n.mGameObject = go;
                    go.mComponents.Add(n);
                }
                map[c] = n;
                sources.Add(c);
            }
            foreach (Transform t in src.transform.mChildren)
            {
                CloneTree(t.gameObject, go, map, sources);
            }
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object && map.ContainsKey(value))
            {
                return map[value];
            }
            if (value is Array && !(value is string))
            {
                Array a = (Array)((Array)value).Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(Remap(a.GetValue(i), map), i);
                }
                return a;
            }
            return value;
        }
    }
}
