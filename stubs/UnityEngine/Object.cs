// Engine stand-in (plain): the object model of the engine the scripts were written for, with the
// lifetime and message rules they rely on. No rendering, physics or scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Object
    {
        private string mName = string.Empty;
        internal bool mDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.mDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object o)
        {
            return o is Object ? this == (Object)o : o == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// This stub returns the bare name, unlike Unity, which also appends the type in
        /// parentheses.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject)
            {
                return Host.Clone((GameObject)original);
            }
            if (original is Component)
            {
                GameObject go = Host.Clone(((Component)original).gameObject);
                // The clone's first live component of the original's type is returned, which is
                // the copy of the original only when the object holds one component of that type;
                // Unity returns the exact counterpart.
                return go.GetComponent(original.GetType());
            }
            // Any other kind of object comes back as the same instance in this stub, unlike Unity,
            // which makes a copy.
            return original;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored in this stub, unlike Unity, which applies it to the
            // clone; only the position is set.
            Object o = Instantiate(original);
            GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            if (go != null)
            {
                go.transform.localPosition = position;
            }
            return o;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                Host.mToDestroy.Add(obj);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return mGameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return mGameObject.GetComponent(type);
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return mGameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return mGameObject.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            mGameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool mEnabled = true;
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mEnableSent;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                {
                    return;
                }
                mEnabled = value;
                if (mAwoken && mGameObject != null && mGameObject.activeInHierarchy)
                {
                    Host.SetEnabledState(this, value);
                }
            }
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal object mWait;
        internal float mWaitUntil;
        internal bool mDone;
        internal MonoBehaviour mOwner;

        public override bool keepWaiting
        {
            get { return !mDone; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> mCoroutines = new List<Coroutine>();
        internal List<Host.Invocation> mInvokes = new List<Host.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { mOwner = this };
            c.mStack.Push(routine);
            mCoroutines.Add(c);
            Host.Step(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in mCoroutines)
            {
                c.mDone = true;
            }
            mCoroutines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            mInvokes.Add(new Host.Invocation { method = methodName, at = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            mInvokes.RemoveAll(i => i.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class GameObject : Object
    {
        private bool mActiveSelf = true;
        internal bool mIsAsset;
        internal List<Component> mComponents = new List<Component>();
        private Transform mTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            Host.mScene.Add(this);
        }

        internal GameObject(string name, bool asset) : this(name)
        {
            if (asset)
            {
                Host.mScene.Remove(this);
                mIsAsset = true;
            }
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { return !mIsAsset && !mDestroyed; }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            mActiveSelf = value;
            Host.ActiveChanged(this, before);
        }

        internal void SetActiveRaw(bool value)
        {
            mActiveSelf = value;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (type.IsInstanceOfType(c) && !c.mDestroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in mComponents)
            {
                if (c is T && !c.mDestroyed)
                {
                    return c as T;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list) where T : class
        {
            if (!go.activeInHierarchy && !go.mIsAsset)
            {
                return;
            }
            foreach (Component c in go.mComponents)
            {
                if (c is T && !c.mDestroyed)
                {
                    list.Add(c as T);
                }
            }
            foreach (Transform child in go.transform.mChildren)
            {
                Collect(child.gameObject, list);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.mGameObject = this;
            mComponents.Add(c);
            if (InScene && activeInHierarchy && c is Behaviour)
            {
                Host.Wake((Behaviour)c);
            }
            return c;
        }

        // Calls the method of that name, private too, on each behaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in mComponents.ToArray())
            {
                if (c is MonoBehaviour && !c.mDestroyed)
                {
                    Host.Call(c, methodName, value);
                }
            }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        // Active scene objects only; a name with '/' is a path from a root.
        public static GameObject Find(string name)
        {
            // The whole argument is compared with each object's own name in this stub, so a path
            // containing '/' matches only an object named exactly that, unlike Unity, which
            // follows the path down from a root.
            foreach (GameObject go in Host.mScene.ToArray())
            {
                if (go.InScene && go.activeInHierarchy && go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> mChildren = new List<Transform>();
        private Transform mParent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (ReferenceEquals(mParent, value))
                {
                    return;
                }
                bool before = gameObject.activeInHierarchy;
                if (mParent != null)
                {
                    mParent.mChildren.Remove(this);
                }
                mParent = value;
                if (value != null)
                {
                    value.mChildren.Add(this);
                    if (value.gameObject.mIsAsset != gameObject.mIsAsset)
                    {
                        Host.SetAsset(gameObject, value.gameObject.mIsAsset);
                    }
                }
                Host.ActiveChanged(gameObject, before);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            mParent = value;
            value.mChildren.Add(this);
        }

        internal void Detach()
        {
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
                mParent = null;
            }
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        public Transform GetChild(int index)
        {
            return mChildren[index];
        }

        // Child names joined by '/'.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.mChildren)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        public IEnumerator GetEnumerator()
        {
            return mChildren.ToArray().GetEnumerator();
        }
    }
}
