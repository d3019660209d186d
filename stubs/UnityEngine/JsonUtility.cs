// Stand-in for the Unity engine (UnityEngine): JsonUtility, handing on to System.Text.Json with
// Unity's rules: public fields only (not [NonSerialized] ones, nor of system types it does not write), no properties.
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
        private static readonly JsonSerializerOptions s_compact = MakeOptions();

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), s_compact);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_compact);
        }

        private static JsonSerializerOptions MakeOptions()
        {
            DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(UnityFieldsOnly);
            // IncludeFields lists public fields only, so private fields marked [SerializeField],
            // which Unity writes, are left out here.
            return new JsonSerializerOptions
            {
                IncludeFields = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, // text as is (UTF-8), as Unity writes it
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
                if (field == null || field.IsDefined(typeof(NonSerializedAttribute), false) || !UnitySerializes(field.FieldType))
                {
                    info.Properties.RemoveAt(i);
                }
            }
            if (info.CreateObject == null && !info.Type.IsAbstract
                && info.Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                Type type = info.Type;
                info.CreateObject = () => Activator.CreateInstance(type, true);
            }
        }

        // Unity writes primitives, enums, strings, arrays and lists of what it writes, and types of the game's
        // own; other system types (DateTime, Dictionary…) it leaves out.
        private static bool UnitySerializes(Type type)
        {
            if (type.IsArray)
            {
                return UnitySerializes(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            {
                return UnitySerializes(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type.Assembly != typeof(object).Assembly;
        }
    }
}
