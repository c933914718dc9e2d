// Plain stand-in for the Unity engine's JsonUtility, written for this project. Unity's rules: the public and
// [SerializeField] fields (no properties) of [Serializable] classes; compact output; enums as numbers; null strings
// as "", null arrays as []; UnityEngine.Object references as {"instanceID":n}. Parsing goes through System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj)
        {
            // Unity throws ArgumentException for engine objects other than MonoBehaviour and
            // ScriptableObject; this stub has no such check.
            if (obj == null) return "";
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            // Unity throws ArgumentException when T is abstract or derives from
            // UnityEngine.Object; this stub has no such check and builds T through
            // Serialization.New.
            object target = Serialization.New(typeof(T));
            // Malformed text makes JsonDocument.Parse throw System.Text.Json's JsonException here,
            // where Unity throws ArgumentException.
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                Populate(target, document.RootElement, 0);
            }
            return (T)target;
        }

        static void WriteObject(StringBuilder sb, object obj, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in Serialization.SerializedFields(obj.GetType()))
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.GetValue(obj), f.FieldType, depth + 1);
            }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                WriteString(sb, (string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (type == typeof(float))
            {
                sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (type == typeof(double))
            {
                sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (type.IsEnum)
            {
                sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (type.IsPrimitive)
            {
                sb.Append(Convert.ToString(value is char c ? (int)c : value, CultureInfo.InvariantCulture));
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = (Object)value;
                sb.Append("{\"instanceID\":").Append(o == null ? 0 : o.GetInstanceID()).Append('}');
            }
            else if (type.IsArray || Serialization.IsList(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                sb.Append('[');
                bool first = true;
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        WriteValue(sb, item, element, depth + 1);
                    }
                }
                sb.Append(']');
            }
            else if (depth <= MaxDepth)
            {
                WriteObject(sb, value ?? Serialization.New(type), depth);
            }
            else
            {
                sb.Append("{}");
            }
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        /// <summary>Sets the serialized fields named in element; the others keep their values.</summary>
        static void Populate(object target, JsonElement element, int depth)
        {
            if (element.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in Serialization.SerializedFields(target.GetType()))
            {
                if (!element.TryGetProperty(f.Name, out JsonElement value)) continue;
                if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(target, ReadValue(value, f.FieldType, depth + 1));
            }
        }

        static object ReadValue(JsonElement element, Type type, int depth)
        {
            if (element.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            if (type == typeof(bool)) return element.ValueKind == JsonValueKind.True;
            if (type.IsEnum) return Enum.ToObject(type, element.GetInt64());
            if (type == typeof(char)) return (char)element.GetInt32();
            if (type.IsPrimitive) return Convert.ChangeType(element.GetDouble(), type, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type)) return null;
            if (type.IsArray || Serialization.IsList(type))
            {
                Type itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                int n = element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0;
                IList items = type.IsArray ? Array.CreateInstance(itemType, n) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < n; i++)
                {
                    object item = ReadValue(element[i], itemType, depth + 1);
                    if (type.IsArray) items[i] = item;
                    else items.Add(item);
                }
                return items;
            }
            object obj = Serialization.New(type);
            if (obj != null && depth <= MaxDepth) Populate(obj, element, depth);
            return obj;
        }
    }
}
