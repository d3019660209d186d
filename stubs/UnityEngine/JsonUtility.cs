// Stand-in for the Unity engine (UnityEngine): JsonUtility, handing on to System.Text.Json with
// Unity's rules: fields only (public ones and [SerializeField] ones, not [NonSerialized]), no properties.
using System;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_compact = MakeOptions(false);
        private static readonly JsonSerializerOptions s_pretty = MakeOptions(true);

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? s_pretty : s_compact);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_compact);
        }

        public static object FromJson(string json, Type type)
        {
            return JsonSerializer.Deserialize(json, type, s_compact);
        }

        /// <summary>Sets the fields named in the JSON on the existing object; the others keep their values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }
            JsonTypeInfo info = s_compact.GetTypeInfo(objectToOverwrite.GetType());
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (JsonProperty property in doc.RootElement.EnumerateObject())
                {
                    foreach (JsonPropertyInfo field in info.Properties)
                    {
                        if (field.Name == property.Name && field.Set != null)
                        {
                            field.Set(objectToOverwrite, property.Value.Deserialize(field.PropertyType, s_compact));
                            break;
                        }
                    }
                }
            }
        }

        private static JsonSerializerOptions MakeOptions(bool indented)
        {
            DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(UnityFieldsOnly);
            return new JsonSerializerOptions
            {
                IncludeFields = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, // text as is (UTF-8), as Unity writes it
                WriteIndented = indented,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                TypeInfoResolver = resolver,
            };
        }

        private static void UnityFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                FieldInfo field = info.Properties[i].AttributeProvider as FieldInfo;
                if (field == null || field.IsDefined(typeof(NonSerializedAttribute), false))
                {
                    info.Properties.RemoveAt(i);
                }
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    if (!field.IsDefined(typeof(SerializeField), false) || field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    FieldInfo f = field;
                    JsonPropertyInfo property = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    property.Get = obj => f.GetValue(obj);
                    property.Set = (obj, value) => f.SetValue(obj, value);
                    info.Properties.Add(property);
                }
            }
            if (info.CreateObject == null && !info.Type.IsAbstract
                && info.Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                Type type = info.Type;
                info.CreateObject = () => Activator.CreateInstance(type, true);
            }
        }
    }
}
