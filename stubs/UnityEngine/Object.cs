// Plain stand-in for the Unity engine's Object base class (UnityEngine.Object), written for this project.
// A destroyed object compares equal to null ("fake null"); Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastInstanceId;

        internal bool destroyed;
        readonly int instanceId = --lastInstanceId;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return instanceId; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null) return false;
            return this == o;
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// Clones the whole GameObject hierarchy of original (a GameObject or a component on one), runs the
        /// clones' constructors, copies their serialized data, remaps references that point inside the hierarchy,
        /// names the root "name(Clone)" and runs Awake/OnEnable now if the clone is active.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Serialization.Instantiate(original, position, rotation);
        }

        /// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            Engine.RequestDestroy(obj);
        }

        /// <summary>The first component of type T on an active object, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>Components of type T on active objects (enabled or not).</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T t && !c.destroyed) result.Add(t);
                }
            }
            return result.ToArray();
        }
    }
}
