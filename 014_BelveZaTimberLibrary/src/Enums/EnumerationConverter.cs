/*
 * Reads and writes Enumeration values in JSON as their integer Id.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BelveZa.Timber.Library.Enums
{
    public class EnumerationConverter<T> : JsonConverter<T> where T : Enumeration
    {
        /// <summary>
        /// Accepts only T, the type that Read and Write act as.
        /// </summary>
        public override bool CanConvert(Type type)
        {
            return type == typeof(T);
        }

        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // GetInt32 throws when the token is not a number that fits an int, and an Id with no
            // matching value makes FromValue throw InvalidOperationException.
            int id = reader.GetInt32();

            return Enumeration.FromValue<T>(id);
        }

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        {
            writer.WriteNumberValue(value.Id);
        }
    }
}
