/*
 * Serializes an Enumeration as its bare Id number and reads it back through Enumeration.FromValue.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
namespace BelveZa.Steel.Library.Enums
{
    public class EnumerationConverter<T> : JsonConverter<T> where T : Enumeration
    {
        public override bool CanConvert(Type type)
        {
            return typeof(Enumeration).IsAssignableFrom(type);
        }

        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {            
            // A non-numeric token makes GetInt32 throw. An Id with no member makes FromValue throw
            // InvalidOperationException. For example, 3 read as a BucklingCurve yields b.
            var value = reader.GetInt32();
            return Enumeration.FromValue<T>(value);
        }

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        {
            writer.WriteNumberValue(value.Id);
        }
    }
}
