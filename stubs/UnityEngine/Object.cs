// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and HideFlags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        internal bool destroyed;
        public HideFlags hideFlags;
        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Instantiate(original);
        }

        /// <summary>
        /// Unity can destroy a component alone, but this stub casts the argument to GameObject, so
        /// passing a Component throws InvalidCastException.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add((GameObject)obj);
        }

        /// <summary>
        /// Unity only honours a root object or a component on one and warns otherwise, but this
        /// stub marks the root of whatever object it is given.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.Root().dontDestroyOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool dontDestroyOnLoad;
        internal bool isPrefab;
        /// <summary>
        /// In Unity, tag is a property that throws when set to a tag that is not defined; here it
        /// is a plain field that takes any string.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            // Every object carries a RectTransform, UI or not.
            components.Add(new RectTransform { gameObject_ = this });
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return activeSelf_; } }

        // Prefabs are templates: nothing under them is active until it is instantiated.
        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent_;
                return activeSelf_ && (p == null ? !isPrefab : p.gameObject_.activeInHierarchy);
            }
        }

        internal GameObject Root()
        {
            Transform t = transform;
            while (t.parent_ != null) t = t.parent_;
            return t.gameObject_;
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject_ = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour mb) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>
        /// Unity's Find also takes a slash-separated path through the hierarchy; this stub compares
        /// only the whole name, so a path never matches.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) Engine.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject_;
        public GameObject gameObject { get { return gameObject_; } }
        public Transform transform { get { return gameObject_.transform; } }
        public string tag { get { return gameObject_.tag; } }

        public override string name
        {
            get { return gameObject_.name; }
            set { gameObject_.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject_.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject_.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabled_ = true;

        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (this is MonoBehaviour mb && mb.awake && gameObject_.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}
