// Replacement of the SimpleJson library, written from the game's callers: parsing hands on to
// System.Text.Json and maps objects to JsonObject, arrays to JsonArray (a List<object>), integers
// to long and other numbers to double. Only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJson
{
    public static class SimpleJson
    {
        private static readonly JsonWriterOptions writerOptions = new JsonWriterOptions
        {
            // Text is written as it is (non-ASCII stays readable), only what JSON needs is escaped.
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        /// <summary>
        /// Parses JSON text into JsonObject, JsonArray, string, long, double, bool or null.
        /// Throws SerializationException for text that is not JSON.
        /// </summary>
        public static object DeserializeObject(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return ToValue(doc.RootElement);
                }
            }
            catch (JsonException e)
            {
                throw new SerializationException("Invalid JSON string", e);
            }
        }

        /// <summary>Writes a value (dictionaries, lists, strings, numbers, bools, null) as JSON text.</summary>
        public static string SerializeObject(object json)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(ms, writerOptions))
                {
                    Write(writer, json);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj[p.Name] = ToValue(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JsonArray arr = new JsonArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        arr.Add(ToValue(item));
                    }
                    return arr;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else if (value is string || value is char || value is Guid)
            {
                writer.WriteStringValue(value.ToString());
            }
            else if (value is DateTime)
            {
                writer.WriteStringValue(((DateTime)value).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.FFFFFFF'Z'", CultureInfo.InvariantCulture));
            }
            else if (value is bool)
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (value is Enum || value is int || value is long || value is short || value is sbyte
                     || value is byte || value is ushort || value is uint)
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (value is ulong)
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (value is float)
            {
                // This stub writes a float in its own shortest form, so 0.1f comes out as 0.1.
                // SimpleJson first widens a float to double and writes that double's round-trip
                // digits, so the same value carries extra digits there.
                writer.WriteNumberValue((float)value);
            }
            else if (value is double)
            {
                writer.WriteNumberValue((double)value);
            }
            else if (value is decimal)
            {
                writer.WriteNumberValue((decimal)value);
            }
            else if (value is IDictionary<string, object>)
            {
                writer.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in (IDictionary<string, object>)value)
                {
                    writer.WritePropertyName(kv.Key);
                    Write(writer, kv.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry kv in (IDictionary)value)
                {
                    writer.WritePropertyName(Convert.ToString(kv.Key, CultureInfo.InvariantCulture));
                    Write(writer, kv.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else
            {
                // Any other object is written with its public fields and readable properties.
                writer.WriteStartObject();
                Type type = value.GetType();
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    writer.WritePropertyName(f.Name);
                    Write(writer, f.GetValue(value));
                }
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (p.CanRead && p.GetIndexParameters().Length == 0)
                    {
                        writer.WritePropertyName(p.Name);
                        Write(writer, p.GetValue(value, null));
                    }
                }
                writer.WriteEndObject();
            }
        }
    }
}
