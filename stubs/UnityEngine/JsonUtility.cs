// Stand-in for UnityEngine's JsonUtility: JSON for plain data objects. Public fields and
// [SerializeField] private fields are written; bool, numbers, strings, enums (as numbers), arrays,
// lists and nested plain objects are supported. Engine object references and dictionaries are
// skipped, null strings are written as "".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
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
            JsonWriterOptions options = new JsonWriterOptions
            {
                Indented = prettyPrint,
                IndentSize = 4,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                {
                    WriteObject(writer, obj);
                }
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must be an object.");
                }
                return (T)ReadValue(document.RootElement, typeof(T));
            }
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // GetFields does not return private fields declared on base classes, so an inherited
            // private [SerializeField] field is left out here, while Unity's serializer writes and
            // reads it.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsInitOnly || field.GetCustomAttribute<NonSerializedAttribute>() != null)
                {
                    continue;
                }
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                {
                    continue;
                }
                if (!IsSupported(field.FieldType))
                {
                    continue;
                }
                yield return field;
            }
        }

        private static bool IsSupported(Type type)
        {
            // Engine object fields are skipped here, while Unity's JsonUtility writes such a
            // reference as an instanceID.
            if (typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() != typeof(List<>))
            {
                return false;
            }
            // Nested plain types pass this check without [Serializable], while Unity serializes a
            // custom class or struct field only if its type has that attribute.
            return type != typeof(object) && !type.IsPointer && !type.IsInterface && !type.IsAbstract;
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        private static void WriteObject(Utf8JsonWriter writer, object obj)
        {
            writer.WriteStartObject();
            foreach (FieldInfo field in SerializedFields(obj.GetType()))
            {
                writer.WritePropertyName(field.Name);
                WriteValue(writer, field.GetValue(obj), field.FieldType);
            }
            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, object value, Type type)
        {
            if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (type.IsEnum)
            {
                writer.WriteNumberValue(Convert.ToInt64(value));
            }
            else if (type == typeof(float))
            {
                writer.WriteNumberValue((float)value);
            }
            else if (type == typeof(double))
            {
                writer.WriteNumberValue((double)value);
            }
            else if (type.IsPrimitive)
            {
                writer.WriteNumberValue(Convert.ToInt64(value));
            }
            else if (ElementType(type) != null)
            {
                // Arrays and lists are handled recursively here, so nested containers such as an
                // array of arrays are written, while Unity does not serialize those.
                Type elementType = ElementType(type);
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(writer, item, elementType);
                    }
                }
                writer.WriteEndArray();
            }
            else
            {
                WriteObject(writer, value ?? Activator.CreateInstance(type, true));
            }
        }

        private static object ReadValue(JsonElement element, Type type)
        {
            if (type == typeof(string))
            {
                return element.ValueKind == JsonValueKind.String ? element.GetString() : null;
            }
            if (type == typeof(bool))
            {
                return element.ValueKind == JsonValueKind.True;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, (long)element.GetDouble());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(element.GetDouble(), type);
            }
            Type elementType = ElementType(type);
            if (elementType != null)
            {
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                if (element.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ReadValue(item, elementType));
                    }
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(elementType, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                }
                return list;
            }
            object obj = Activator.CreateInstance(type, true);
            if (element.ValueKind != JsonValueKind.Object)
            {
                return obj;
            }
            foreach (FieldInfo field in SerializedFields(type))
            {
                JsonElement child;
                if (element.TryGetProperty(field.Name, out child))
                {
                    field.SetValue(obj, ReadValue(child, field.FieldType));
                }
            }
            return obj;
        }
    }
}
