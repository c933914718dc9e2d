// Plain stand-in for the Unity engine's serializer rules, written for this project: which fields are serialized,
// the defaults Unity leaves in them (empty arrays, lists and [Serializable] objects instead of null), and the deep
// copy that Object.Instantiate makes of a GameObject hierarchy.
#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] are the serializer rules here
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Serialization
    {
        const BindingFlags DeclaredInstance =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static bool IsEngineType(Type t) { return t.Assembly == engineAssembly; }

        /// <summary>The engine's own base classes, whose fields are bookkeeping, not data.</summary>
        static bool IsPlumbing(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform)
                || t == typeof(GameObject);
        }

        /// <summary>Unity's rule: public or [SerializeField], not static/const/readonly/[NonSerialized], of a serializable type.</summary>
        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (IsList(t)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableObjectType(t);
        }

        static bool IsSerializableElement(Type t) { return !t.IsArray && !IsList(t) && IsSerializableType(t); }

        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        /// <summary>A [Serializable] class or struct of the game, or a data type of the engine stand-in.</summary>
        static bool IsSerializableObjectType(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.ContainsGenericParameters) return false;
            if (IsEngineType(t)) return true;
            if (t.Assembly == typeof(object).Assembly) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        /// <summary>
        /// The fields the serializer handles in type, base class fields first: the serialized fields of the game's
        /// classes and every field (but [NonSerialized]) of the engine stand-in's data classes, which is their state.
        /// </summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && !IsPlumbing(t); t = t.BaseType) chain.Insert(0, t);
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(DeclaredInstance))
                {
                    if (IsEngineType(t) ? !f.IsNotSerialized : IsSerializedField(f)) fields.Add(f);
                }
            }
            return fields;
        }

        /// <summary>
        /// Gives null serialized fields of array, List and [Serializable] class type (declared by the game's classes)
        /// an empty instance, as Unity leaves them; UnityEngine.Object fields stay null.
        /// </summary>
        internal static void FillDefaults(object obj) { FillDefaults(obj, 0); }

        static void FillDefaults(object obj, int depth)
        {
            if (depth > 7) return;
            for (Type t = obj.GetType(); t != null && !IsPlumbing(t) && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(DeclaredInstance))
                {
                    if (!IsSerializedField(f)) continue;
                    Type ft = f.FieldType;
                    object value = f.GetValue(obj);
                    if (ft.IsArray || ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft)) 
                    {
                        if (value == null && ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                        continue;
                    }
                    if (IsList(ft))
                    {
                        if (value == null) f.SetValue(obj, Activator.CreateInstance(ft));
                        continue;
                    }
                    if (ft.IsValueType) continue;
                    if (value == null)
                    {
                        value = New(ft);
                        if (value == null) continue;
                        f.SetValue(obj, value);
                    }
                    if (!IsEngineType(ft)) FillDefaults(value, depth + 1);
                }
            }
        }

        /// <summary>A new instance through the parameterless constructor (any visibility), or null if there is none.</summary>
        internal static object New(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            return Activator.CreateInstance(t, true);
        }

        /// <summary>Object.Instantiate of a GameObject or of a component (whose GameObject is cloned).</summary>
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only GameObjects and components can be cloned here: any other original, such as a
            // ScriptableObject or a Material, throws NotSupportedException, whereas Unity's
            // Instantiate copies any UnityEngine.Object.
            if (source == null) throw new NotSupportedException("Instantiate supports GameObjects and components.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                CopyFields(pair.Key, pair.Value, map, 0);
                if (pair.Value is MonoBehaviour mb) behaviours.Add(mb);
            }
            Engine.TreeCloned(root, behaviours);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.SetActiveSelfOnly(source.activeSelf);
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (parent != null)
            {
                clone.transform.parentTransform = parent;
                parent.children.Add(clone.transform);
            }
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = clone.CreateComponent(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, clone.transform, map, pairs);
            return clone;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
            }
        }

        /// <summary>
        /// A copy of a field value: references into the cloned hierarchy are remapped, other engine objects kept,
        /// arrays, lists, dictionaries and data objects copied deeply.
        /// </summary>
        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || value is Type || depth > MaxDepth) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsValueType)
            {
                if (IsEngineType(t)) return value;
                CopyFields(value, value, map, depth + 1);
                return value;
            }
            if (value is IList list)
            {
                IList copy = (IList)New(t);
                if (copy == null) return value;
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (value is IDictionary dictionary)
            {
                IDictionary copy = (IDictionary)New(t);
                if (copy == null) return value;
                foreach (DictionaryEntry e in dictionary) copy[CopyValue(e.Key, map, depth + 1)] = CopyValue(e.Value, map, depth + 1);
                return copy;
            }
            if (t.IsGenericType && value is IEnumerable items)
            {
                MethodInfo add = t.GetMethod("Add", new[] { t.GetGenericArguments()[0] });
                object copy = add == null ? null : New(t);
                if (copy == null) return value;
                foreach (object item in items) add.Invoke(copy, new[] { CopyValue(item, map, depth + 1) });
                return copy;
            }
            if (IsSerializableObjectType(t))
            {
                object copy = New(t) ?? RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
