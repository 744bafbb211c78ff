// Stand-in for Unity's UnityEngine.JsonUtility, with the serialization rules it shares with
// Instantiate: public fields and [SerializeField] private fields (base classes included) of
// primitive, string, enum (as int), [Serializable] class/struct, List<T> and T[] types; no properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// JSON from and to the serialized fields of an object.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Include
        };

        /// <summary>
        /// The object's serialized fields as JSON ("" for null).
        /// </summary>
        public static string ToJson(object a_object)
        {
            if (a_object == null)
            {
                return string.Empty;
            }
            return JsonConvert.SerializeObject(a_object, s_settings);
        }

        /// <summary>
        /// A new object with the fields found in the JSON (others keep their initial values).
        /// </summary>
        public static T FromJson<T>(string a_json)
        {
            if (typeof(Object).IsAssignableFrom(typeof(T)))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + typeof(T).Name + "'; use FromJsonOverwrite.");
            }
            if (string.IsNullOrWhiteSpace(a_json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(a_json, s_settings);
        }

        /// <summary>
        /// Writes the fields found in the JSON into an existing object.
        /// </summary>
        public static void FromJsonOverwrite(string a_json, object a_objectToOverwrite)
        {
            if (string.IsNullOrWhiteSpace(a_json))
            {
                return;
            }
            JsonConvert.PopulateObject(a_json, a_objectToOverwrite, s_settings);
        }

        private sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type a_type, MemberSerialization a_memberSerialization)
            {
                var properties = new List<JsonProperty>();
                foreach (FieldInfo field in SerializedFields.GetFields(a_type))
                {
                    if (!SerializedFields.IsSerializableType(field.FieldType, true))
                    {
                        continue;
                    }
                    JsonProperty property = CreateProperty(field, a_memberSerialization);
                    property.Readable = true;
                    property.Writable = true;
                    property.Ignored = false;
                    property.PropertyName = field.Name;
                    properties.Add(property);
                }
                return properties;
            }
        }
    }

    /// <summary>
    /// Unity's rules for which fields are serialized, used by JsonUtility and Instantiate.
    /// </summary>
    internal static class SerializedFields
    {
        private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>
        /// Public and [SerializeField] instance fields of the type and its bases (not readonly, const or
        /// [NonSerialized]); a field name seen on a derived class hides a base one.
        /// </summary>
        public static List<FieldInfo> GetFields(Type a_type)
        {
            if (s_fields.TryGetValue(a_type, out List<FieldInfo> cached))
            {
                return cached;
            }
            var fields = new List<FieldInfo>();
            var names = new HashSet<string>();
            var chain = new List<Type>();
            for (Type type = a_type; type != null && type != typeof(object); type = type.BaseType)
            {
                chain.Insert(0, type);
            }
            foreach (Type type in chain)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool isSerialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (!isSerialized || field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false) || !names.Add(field.Name))
                    {
                        continue;
                    }
                    fields.Add(field);
                }
            }
            s_fields[a_type] = fields;
            return fields;
        }

        /// <summary>
        /// True for the field types Unity serializes. Engine object references count for Instantiate but
        /// not for JSON.
        /// </summary>
        public static bool IsSerializableType(Type a_type, bool a_forJson)
        {
            if (a_type.IsArray)
            {
                Type element = a_type.GetElementType();
                return a_type.GetArrayRank() == 1 && !IsCollection(element) && IsSerializableType(element, a_forJson);
            }
            if (a_type.IsGenericType && a_type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = a_type.GetGenericArguments()[0];
                return !IsCollection(element) && IsSerializableType(element, a_forJson);
            }
            if (typeof(Object).IsAssignableFrom(a_type))
            {
                return !a_forJson;
            }
            if (a_type.IsPrimitive || a_type.IsEnum || a_type == typeof(string))
            {
                return a_type != typeof(IntPtr) && a_type != typeof(UIntPtr);
            }
            // [Serializable] classes and structs of the game, its framework and the stand-ins; never
            // delegates or the runtime's own types (Dictionary, DateTime, ...), which Unity does not serialize.
            return a_type.Assembly != typeof(object).Assembly
                && !(a_type.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal)
                && a_type.IsDefined(typeof(SerializableAttribute), false)
                && !a_type.IsAbstract && !a_type.IsInterface && !a_type.ContainsGenericParameters
                && !typeof(Delegate).IsAssignableFrom(a_type);
        }

        private static bool IsCollection(Type a_type)
        {
            return a_type.IsArray || (a_type.IsGenericType && a_type.GetGenericTypeDefinition() == typeof(List<>));
        }

        /// <summary>
        /// A new instance through its parameterless constructor (any access), or an uninitialised one.
        /// </summary>
        public static object CreateInstance(Type a_type)
        {
            ConstructorInfo constructor = a_type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (constructor == null)
            {
                return RuntimeHelpers.GetUninitializedObject(a_type);
            }
            try
            {
                return constructor.Invoke(null);
            }
            catch (TargetInvocationException exception)
            {
                throw exception.InnerException ?? exception;
            }
        }

        /// <summary>
        /// Copies the serialized fields of a_source into a_target, deep-copying [Serializable] values,
        /// lists and arrays; engine object references found in a_map point at their clones.
        /// </summary>
        public static void CopyFields(object a_source, object a_target, Dictionary<object, object> a_map)
        {
            foreach (FieldInfo field in GetFields(a_source.GetType()))
            {
                if (IsSerializableType(field.FieldType, false))
                {
                    field.SetValue(a_target, CloneValue(field.GetValue(a_source), a_map, 0));
                }
            }
        }

        private static object CloneValue(object a_value, Dictionary<object, object> a_map, int a_depth)
        {
            if (a_value == null || a_value is string || a_value.GetType().IsValueType)
            {
                return a_value;
            }
            if (a_value is Object engineObject)
            {
                return a_map.TryGetValue(engineObject, out object clone) ? clone : engineObject;
            }
            if (a_value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), a_map, a_depth + 1), i);
                }
                return copy;
            }
            if (a_value is IList list && a_value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(a_value.GetType());
                foreach (object element in list)
                {
                    copy.Add(CloneValue(element, a_map, a_depth + 1));
                }
                return copy;
            }
            if (a_depth > 10)
            {
                return null;
            }
            object target = CreateInstance(a_value.GetType());
            CopyFields(a_value, target, a_map);
            return target;
        }
    }
}
