// Plain stand-in for the Unity engine's GameObject, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform ownTransform;
        bool isActiveSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.go = this;
            components.Add(ownTransform);
            Engine.Register(this);
        }

        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf { get { return isActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                {
                    if (!t.go.isActiveSelf) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Activating runs Awake (first time) and OnEnable on the objects that become active in hierarchy;
        /// deactivating runs OnDisable and stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (isActiveSelf == value) return;
            bool wasActive = activeInHierarchy;
            isActiveSelf = value;
            Engine.HierarchyActiveChanged(this, wasActive);
        }

        /// <summary>Sets activeSelf without lifecycle calls (for a clone being built).</summary>
        internal void SetActiveSelfOnly(bool value) { isActiveSelf = value; }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>The first component assignable to T, or null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) result.Add(t);
            }
            return result.ToArray();
        }

        /// <summary>This object's and its descendants' components assignable to T, active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>As above, with inactive objects too when includeInactive is set.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, result, includeInactive);
            return result.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, List<T> result, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            result.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.ownTransform.children) CollectInChildren(child.go, result, includeInactive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Runs the constructor, fills Unity's serializer defaults, then Awake and OnEnable if the object is active
        /// in hierarchy and no scene build is under way.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component c = CreateComponent(componentType);
            Serialization.FillDefaults(c);
            Engine.ComponentAdded(c);
            return c;
        }

        internal Component CreateComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        /// <summary>The first active object with this exact name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        /// <summary>The active objects with this tag.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) result.Add(go);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Calls the named method (any visibility, inherited too, 0 or 1 parameter) on every enabled MonoBehaviour of
        /// this object.
        /// </summary>
        internal void SendEngineMessage(string method, object arg)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Messages.Send(mb, method, arg);
            }
        }
    }
}
